/*
 * Shows the auto battle toggle only when input is not in joystick mode. It syncs once in Start and
 * again on each input-mode change while enabled.
 */
using UnityEngine;
using DorroRix;

public class UIAutoBattlePanel : MonoBehaviour {

	public UIToggle autoBattleBtn;
	
	void OnEnable()
	{
		OS_ControlInput.onInputModeChanged += HandleonInputModeChanged;
	}
	
	void HandleonInputModeChanged ()
	{
		print (OS_ControlInput.instance.inputMode);
		if(OS_ControlInput.instance.inputMode == OS_ControlInput.INPUT_MODE.joystick)
		{
			autoBattleBtn.gameObject.SetActive(false);
			// Turns auto battle off along with hiding its button, so it cannot stay on with no
			// control to stop it.
			autoBattleBtn.GetComponent<OS_AutoBattleBtn>().turnAutoBattleOff();
		}
		else
		{
			autoBattleBtn.gameObject.SetActive(true);
		}
	}
	
	void OnDisable()
	{
		OS_ControlInput.onInputModeChanged -= HandleonInputModeChanged;
	}
	
	void Start()
	{
		// Sets the starting state here because the event fires only on later changes.
		HandleonInputModeChanged ();
	}
}
