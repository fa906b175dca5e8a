/*
 * Static helpers that keep option flags in PlayerPrefs as 1 or 0, saving right after each write.
 * Wide mode, low option and easy control default to false, while BGM and SFX default to true when
 * never set. The setPref pair also switches the audio at once before saving.
 */
using UnityEngine;

public class UserPrefsManager : MonoBehaviour {

	static string kDF_PREF_WIDE_MODE = "DF_PREF_WIDE_MODE";
	static string kDF_PREF_LOW_OP = "DF_PREF_LOW_OP";
	static string kDF_PREF_EASYCONTROL_OP = "DF_PREF_EASYCONTROL_OP";

	public static void setPrefWideMode(bool wide)
	{
		PlayerPrefs.SetInt(kDF_PREF_WIDE_MODE, wide ? 1 : 0);
		PlayerPrefs.Save();
	}

	public static bool getPrefWideMode()
	{
		int modewide = PlayerPrefs.GetInt(kDF_PREF_WIDE_MODE, 0);
		// Only a stored 1 reads as true; any other stored value reads as false.
		return (modewide == 1 ? true : false);
	}

	public static void setOptionLowOp(bool lowop)
	{
		PlayerPrefs.SetInt(kDF_PREF_LOW_OP, lowop ? 1 : 0);
		PlayerPrefs.Save();
	}
	
	public static bool getOptionLowOp()
	{
		int modelow = PlayerPrefs.GetInt(kDF_PREF_LOW_OP, 0);
		return (modelow == 1 ? true : false);
	}

	public static void setEasyControlOp(bool easycon)
	{
		PlayerPrefs.SetInt(kDF_PREF_EASYCONTROL_OP, easycon ? 1 : 0 );
		PlayerPrefs.Save();
	}

	public static bool getEasyControlOp()
	{
		int easycon = PlayerPrefs.GetInt(kDF_PREF_EASYCONTROL_OP, 0);
		return (easycon == 1 ? true : false);
	}

	public static  void setOptionBGM(bool val)
	{
		PlayerPrefs.SetInt("OPTION_BGM", val ? 1 : 0 );
		PlayerPrefs.Save();
	}
	
	public static  bool getOptionBGM()
	{
		int modeBgmOn = PlayerPrefs.GetInt("OPTION_BGM", 1 );
		return (modeBgmOn == 1 ? true : false);
	}
	public static void setOptionSFX(bool val)
	{
		PlayerPrefs.SetInt("OPTION_SFX", val ? 1 : 0 );
		PlayerPrefs.Save();
	}
	
	public static  bool getOptionSFX()
	{
		int modeSfxOn = PlayerPrefs.GetInt("OPTION_SFX", 1 );
		return (modeSfxOn == 1 ? true : false);
	}


	#region set options - use this methods to control
	/// <summary>
	/// Applies the change to the running audio first and then stores it, so the setting takes
	/// effect now and survives a restart.
	/// </summary>
	public static void setPrefSFX(bool active)
	{
		print (active);
		if(active == true)
		{
			BRANELOR_AudioConfig.instance.TurnOnSFX ();
		}
		else
		{
			BRANELOR_AudioConfig.instance.TurnOffSFX ();
		}
		setOptionSFX (active);
	}
		
	public static void setPrefBGM(bool active)
	{
		if(active == true)
		{
			BRANELOR_AudioConfig.instance.TurnOnBGM ();
		}
		else
		{
			BRANELOR_AudioConfig.instance.TurnOffBGM ();
		}
		
		setOptionBGM(active);
	}
	#endregion
}
