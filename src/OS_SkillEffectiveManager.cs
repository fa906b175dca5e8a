/// <summary>
/// The names of the commanders' special skills (language keys "SKILL_NAME_" and the skill).
/// </summary>
public static class OS_SkillEffectiveManager
{
	public static string getSkillName(string skill)
	{
		return TextManager.GetText("SKILL_NAME_" + skill);
	}
}
