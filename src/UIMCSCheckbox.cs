using UnityEngine;

/// <summary>
/// A checkbox used as a tab, with a highlight shown while its tab is chosen.
/// </summary>
public class UIMCSCheckbox : UICheckbox
{
	public GameObject highlightObject;

	public void highlight(bool on)
	{
		if (highlightObject != null) highlightObject.SetActive(on);
	}
}
