/// <summary>
/// A part of the unit detail panel that redraws when the selected unit changes.
/// </summary>
public interface IUpgradeContentsPanel
{
	void invalidate();
}
