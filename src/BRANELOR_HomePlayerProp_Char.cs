/*
 * Replaces the preview model under this object with a character prefab loaded from Resources by a
 * two-digit index. For example, 7 loads character_07. The new model is reset to the parent's
 * origin, unit scale and no rotation.
 */
using UnityEngine;

public class BRANELOR_HomePlayerProp_Char : MonoBehaviour {

	public void setPlayerProp(int charIndex)
	{
		foreach ( Transform t in transform) 
		{
			// Destroy takes effect at the end of the frame, so the old children still exist until
			// then.
			Destroy(t.gameObject);
		}

		GameObject go = (GameObject) Instantiate(Resources.Load("__Game/prefab/home character preview/character_"+charIndex.ToString("00")));
		BRANELORSysUtil.makeChild(go,gameObject);
		go.transform.localPosition = Vector3.zero;
		go.transform.localScale = Vector3.one;
		go.transform.localRotation = Quaternion.identity;
	}
}
