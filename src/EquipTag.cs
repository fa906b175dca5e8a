/// <summary>
/// The items a player can equip for a round; the server's item_select takes their names.
/// </summary>
public class EquipTag
{
	public enum ITEM_TAG { none, sonicrush_1km, sonicrush_2km }
}
