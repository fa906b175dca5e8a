/*
 * On iPad devices, per BRANELORSysUtil.isIdiomIpad, swaps this object's local scale and position
 * for the inspector targets at start.
 */
using UnityEngine;

public class SplashIPadControl : MonoBehaviour {
    public Vector3 targetScale;
    public Vector3 targetPosition;
	// Use this for initialization
	void Start () {
        if (BRANELORSysUtil.isIdiomIpad())
        {
            transform.localScale = targetScale;
            transform.localPosition = targetPosition;
        }
    }
}
