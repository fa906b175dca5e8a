using UnityEngine;

public class ShieldController : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Fades from alpha 0 over 0.15 s in a loop, giving a constant flicker.
		iTween.FadeFrom(gameObject,iTween.Hash("alpha",0,"time",0.15,"looptype","loop"));
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
