using UnityEngine;

/// <summary>
/// 그림자 출력여부를 적용하는 기능
/// 환경설정에서 변경가능
/// </summary>
public class GameLight : MonoBehaviour {

	// Use this for initialization
	void Start () {
		applyShadowSetting();
	}

	/// <summary>
	/// Hard shadows when the player setting is on, no shadows otherwise.
	/// </summary>
	void applyShadowSetting()
	{
		if (OS_PlayerSetup.instance.Shadow)
		{
			GetComponent<Light>().shadows = LightShadows.Hard;
		}
		else
		{
			GetComponent<Light>().shadows = LightShadows.None;
		}
	}

	/// <summary>
	/// Subscribes while enabled so that changes in the settings screen apply at once; the handler
	/// is removed in OnDisable so a disabled light does not react.
	/// </summary>
	void OnEnable() {
		OS_PlayerSetup.OnPlayerSetupChanged += applyShadowSetting;
	
	}
	void OnDisable() {
		OS_PlayerSetup.OnPlayerSetupChanged -= applyShadowSetting;
	}
}
