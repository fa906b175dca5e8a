using UnityEngine;

/// <summary>
/// An upgrade gauge: what is owned, what the next purchase brings, out of the most there can be.
/// </summary>
public class OS_UI_UpgradeSlider : MonoBehaviour
{
	public UIProgressBar barCurrent;
	public UIProgressBar barNext;
	public UILabel lblCount;

	public void setValue(int current, int next, int max)
	{
		barCurrent.value = (float)current / max;
		barNext.value = (float)next / max;
		lblCount.text = current + "/" + max;
	}
}
