/// <summary>
/// The stat upgrade dialog; its keys index a fighter's stat upgrade levels in the user data.
/// </summary>
public class UIMCSStatUpgradeMessageBox : UIMCSMessageBox
{
	public enum STAT_UPGRADE_KEY { attack, defence, coin_bonus, barrier }
}
