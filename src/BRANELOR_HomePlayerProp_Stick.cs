/*
 * Replaces the preview stick under this object with a prefab loaded by two-digit index, so 12
 * loads stick_12. The stick is placed at the parent's origin at 0.7 scale, with a fixed tilt.
 */
using UnityEngine;

public class BRANELOR_HomePlayerProp_Stick : MonoBehaviour {

	public void setPlayerProp(int activeIndex)
	{
		foreach ( Transform t in transform) 
		{
			Destroy(t.gameObject);
		}


		GameObject go = (GameObject) Instantiate(Resources.Load("__Game/prefab/home character preview/stick_"+activeIndex.ToString("00")));
		BRANELORSysUtil.makeChild(go,gameObject);
		go.transform.localPosition = Vector3.zero;
		go.transform.localScale = Vector3.one*0.7f;
		// The tilt is the Euler rotation (330, 180, 340) relative to the parent.
		go.transform.localRotation = Quaternion.Euler(new Vector3(330,180,340));
	}
}
