using UnityEngine;

/// <summary>
/// The auto battle toggle: while on, the player's units fight by themselves.
/// </summary>
public class OS_AutoBattleBtn : MonoBehaviour
{
	public void turnAutoBattleOff()
	{
		GetComponent<UIToggle>().value = false;
	}
}
