using System;

/// <summary>
/// The timer of one upgrade of a unit: in progress until its end time on the server's clock.
/// </summary>
public class OS_UnitLevelCounter
{
	/// <summary>
	/// A unit's upgrade finished (unit id).
	/// </summary>
	public static event Action<string> OnUnitUpgradeFinished;

	public DateTime end = DateTime.MinValue;

	public bool isUpgradeInProgress()
	{
		return end > OSTimeManager.instance.UTCNow;
	}
}
