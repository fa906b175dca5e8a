/*
 * Keeps a checkbox and the saved shadow setting in step in both directions.
 */
using UnityEngine;
using DorroRix;

public class UIMCS_ToggleShadow : MonoBehaviour {

	public UIToggle checkbox;

	public void onToggle()
	{
		OS_PlayerSetup.instance.Shadow = UIToggle.current.value;

	}
	void OnEnable()
	{
		checkbox.Set(OS_PlayerSetup.instance.Shadow, false);
	}
}
