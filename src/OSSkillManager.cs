using System;
using System.Collections.Generic;
using DorroRix;

/// <summary>
/// Deals the skill bar's skills at random and uses them: a chain of skills of one type is spent
/// together, and its level (1 to 3) is its size.
/// </summary>
public class OSSkillManager : MonoSingletonBase<OSSkillManager>
{
	public static event Action<OSSkillDB.SKILL_TYPE, int> OnSkillUsed;
	public List<OSSkillDB> skills = new List<OSSkillDB>();

	public override void Awake()
	{
		base.Awake();
		skills = OSSkillDB.loadAll();
	}

	public OSSkillDB.SKILL_TYPE pickSkill()
	{
		return skills[UnityEngine.Random.Range(0, skills.Count)].skill_type;
	}

	public OSSkillDB getSkillDB(OSSkillDB.SKILL_TYPE type)
	{
		return skills.Find(s => s.skill_type == type);
	}

	public void consumeSkill(UISkillBtn btn, int chainLevel)
	{
		if (OnSkillUsed != null) OnSkillUsed(btn.skillType, chainLevel);
	}
}
