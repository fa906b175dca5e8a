/*
 * Shows textt followed by the stored best score, and keeps rewriting it each frame once the Ball
 * is in phase 3.
 */
using UnityEngine;

public class BestScoreText : MonoBehaviour {
	public string textt;
	// Use this for initialization
	void Start () {
		GetComponent<TextMesh>().text=textt+PlayerPrefs.GetInt("best");
	}
	
	void Update () {
		if(Ball.instance.Phase==3)
			GetComponent<TextMesh>().text=textt+PlayerPrefs.GetInt("best");
	}
}
