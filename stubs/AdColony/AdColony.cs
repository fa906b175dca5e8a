// Stand-in for the AdColony SDK: a rewarded (V4VC) video is always available; shown, it closes at once
// and reports itself watched.
using System;
using UnityEngine;

public static class AdColony
{
	public static event Action<bool, string, int> OnV4VCResult;
	public static bool IsV4VCAvailable(string zoneId) { return true; }
	public static bool ShowV4VC(bool prePopup, string zoneId)
	{
		EngineHost.output("[video ad] adcolony " + zoneId);
		OnV4VCResult?.Invoke(true, "reward", 1);
		return true;
	}
}
