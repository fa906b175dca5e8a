/*
 * Hides its own game object when the component first starts.
 */
using UnityEngine;

public class IOSonlyActive : MonoBehaviour
{
	void Start ()
	{
		gameObject.SetActive(false);
	}
}
