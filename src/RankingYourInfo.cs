using UnityEngine;

public class RankingYourInfo : MonoBehaviour {

	public UIImageButton btnBuyMe;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
	}
    /// <summary>
    /// Only toggles the buy button's GameObject; nothing in this class calls it.
    /// </summary>
    private void showBuyMeButton(bool show)
    {
        btnBuyMe.gameObject.SetActive(show);
    }
}
