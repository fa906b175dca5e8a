/*
 * With the low option on, sets white ambient light, turns off the assigned light and destroys this
 * GameObject at wake.
 */
using UnityEngine;

public class RunmodeOption : MonoBehaviour {
	public Light light;


	void Awake () {
		bool lowOp = UserPrefsManager.getOptionLowOp();

		if(lowOp){
			RenderSettings.ambientLight = Color.white;
			light.enabled = false;
			Destroy(this.gameObject);
		}

		
	}

}
