using System;
using DorroRix;
using UnityEngine;

/// <summary>
/// How the player steers in battle (joystick or touch), kept across starts.
/// </summary>
public class OS_ControlInput : MonoSingletonBase<OS_ControlInput>
{
	public enum INPUT_MODE { joystick, touch }

	public static event Action onInputModeChanged;

	public INPUT_MODE inputMode
	{
		get { return (INPUT_MODE)PlayerPrefs.GetInt("DF_INPUT_MODE", (int)INPUT_MODE.touch); }
	}

	public void setInputMode(INPUT_MODE mode)
	{
		PlayerPrefs.SetInt("DF_INPUT_MODE", (int)mode);
		PlayerPrefs.Save();
		if (onInputModeChanged != null) onInputModeChanged();
	}
}
