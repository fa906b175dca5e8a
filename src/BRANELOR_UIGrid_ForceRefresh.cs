/*
 * Forces the UIGrid on this object to lay out again on the first frame it updates. It repositions
 * once in Update, once right away in the coroutine, and once more a frame later, so layout changes
 * that settle after the first frame are picked up.
 */
using UnityEngine;
using System.Collections;

public class BRANELOR_UIGrid_ForceRefresh : MonoBehaviour {
	/// <summary>
	/// Keeps the repositioning to the first Update only.
	/// </summary>
	bool repositioned;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (!repositioned)
		{
			repositioned = true;
			GetComponent<UIGrid>().Reposition();
			StartCoroutine(coUpdate());
		}
	}

	IEnumerator coUpdate()
	{
		gameObject.SetActive(true);
		GetComponent<UIGrid>().Reposition();
		yield return null;
		gameObject.SetActive(true);
		GetComponent<UIGrid>().Reposition();
	}
}
