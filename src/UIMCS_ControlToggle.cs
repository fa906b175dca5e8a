/*
 * Each toggle stands for one input mode; Start marks whether it matches the current mode, and
 * turning a toggle on switches to its mode.
 */
using UnityEngine;
using DorroRix;

public class UIMCS_ControlToggle : MonoBehaviour {

	public OS_ControlInput.INPUT_MODE input_mode;

	// Use this for initialization
	void Start () {
		GetComponent<UIToggle>().Set(input_mode == OS_ControlInput.instance.inputMode, false);
	}
	
	public void OnToggle()
	{
		// Acts only when a toggle turns on, so the off event from the other toggle changes
		// nothing.
		if(UIToggle.current.value == true)
			OS_ControlInput.instance.setInputMode(UIToggle.current.GetComponent<UIMCS_ControlToggle>().input_mode);
	}
}
