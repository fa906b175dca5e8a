/// <summary>
/// One skill of the skill bar: its type and the sprite of its button.
/// </summary>
[System.Serializable]
public class OSSkillDB
{
	public enum SKILL_TYPE { attack, shield, heal }

	public SKILL_TYPE skill_type;
	public string skill_sprite_nm;
}
