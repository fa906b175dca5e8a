/*
 * Shakes this object's transform with HOTween. A shake requested while one is still running is
 * ignored. When the shake ends, the flag is cleared and localPosition is set to zero, so the
 * object is expected to rest at its parent's origin.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class BRANELOR_Shakable : DorroRix.MonoSingletonBase<BRANELOR_Shakable> {

	bool isShakingCamera;
    public void shakeCamera(float duration, Vector3 amount)
    {
        if (isShakingCamera)
        {
            return;
        }

        HOTween.Shake(transform, duration, new TweenParms().Prop("localPosition",amount)
														.OnComplete(OnDidShakeCamera), 5f, 0.12f);
        // The flag is set after the tween starts and cleared only by OnDidShakeCamera, so a shake
        // that never completes blocks all later shakes.
        isShakingCamera = true;
    }

    void OnDidShakeCamera()
    {
        isShakingCamera = false;
        transform.localPosition = Vector3.zero;
    }
}
