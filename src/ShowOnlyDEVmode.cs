using UnityEngine;

public class ShowOnlyDEVmode : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Removes dev-only objects in live mode.
		if(BRANELORServerUtil.isLiveMode()){
			Destroy(gameObject);
		}
	}
	
}
