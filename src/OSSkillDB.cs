using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One skill of the skill bar: its type and the sprite of its button. The skill table is game data
/// (Resources/Data/skills).
/// </summary>
[System.Serializable]
public class OSSkillDB
{
	public enum SKILL_TYPE { attack, shield, heal }

	public SKILL_TYPE skill_type;
	public string skill_sprite_nm;

	public static List<OSSkillDB> loadAll()
	{
		var skills = new List<OSSkillDB>();
		foreach (Hashtable row in (ArrayList)DorroRix.MiniJSON.jsonDecode(((TextAsset)Resources.Load("Data/skills")).text))
			skills.Add(new OSSkillDB { skill_type = (SKILL_TYPE)System.Enum.Parse(typeof(SKILL_TYPE), row.getString("skill_type")), skill_sprite_nm = row.getString("skill_sprite_nm") });
		return skills;
	}
}
