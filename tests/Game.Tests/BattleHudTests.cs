/*
 * Checks the in-round skill bar: dealing buttons, chained use of same-type skills, the rest
 * sliding left, and the joystick mode switch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DorroRix;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class BattleHudTests
{
	static UISkillBtn[] Slots()
	{
		// Empty slots are dropped so Length counts only the buttons present.
		return Object.FindObjectOfType<UISkillPanel>().slots.Where(b => b != null).ToArray();
	}

	/// <summary>Runs with the skills used (type and chain level) collected.</summary>
	static List<string> Used(Action run)
	{
		var used = new List<string>();
		Action<OSSkillDB.SKILL_TYPE, int> listen = (type, level) => used.Add(type + " " + level);
		OSSkillManager.OnSkillUsed += listen;
		// The listener is removed in finally so a failing action leaves no handler on the static
		// event.
		try { run(); } finally { OSSkillManager.OnSkillUsed -= listen; }
		return used;
	}

	[Fact]
	public void TheSkillBarDealsSkillsAndAClickSpendsTheButtonsChain()
	{
		using (GameRun.Server())
		{
			Round.Enter();
			GameRun.Until(() => Slots().Length == 3);
			UISkillBtn first = Slots()[0];
			int chain = UISkillGroup.instance.getChainGroup(first).chainLevel();
			Assert.Equal(new[] { first.skillType + " " + chain }, Used(() => first.SendMessage("OnClickSkill")));
			EngineHost.Run(1f);
			// Unity's == reports the destroyed button as null.
			Assert.True(first == null);
			// The click spends the whole chain: with chain 2, 3 − 2 = 1 button remains.
			Assert.Equal(3 - chain, Slots().Length);
		}
	}

	[Fact]
	public void SkillsOfOneTypeChainInThreesAndTheRestSlideLeft()
	{
		using (GameRun.Server())
		{
			Round.Enter();
			OSSkillManager skills = OSSkillManager.instance;
			// With only attack skills, all four dealt buttons are one type: the first three chain
			// at level 3 and the fourth stands alone at 1.
			skills.skills.RemoveAll(s => s.skill_type != OSSkillDB.SKILL_TYPE.attack);
			GameRun.Until(() => Slots().Length == 4);
			UISkillGroup groups = UISkillGroup.instance;
			Assert.Equal(new[] { 3, 1 }, groups.groups.Select(g => g.chainLevel()));
			UISkillBtn last = Slots()[3];
			// Clicking the middle button spends the whole chain it belongs to.
			Assert.Equal(new[] { "attack 3" }, Used(() => Slots()[1].SendMessage("OnClickSkill")));
			EngineHost.Run(1f);
			Assert.Same(last, Object.FindObjectOfType<UISkillPanel>().slots[0]);
			Assert.Equal(new[] { 1 }, groups.groups.Select(g => g.chainLevel()).Take(1));
		}
	}

	[Fact]
	public void TheJoystickModeIsKeptAndHidesAutoBattle()
	{
		using (GameRun.Server())
		{
			Round.Enter();
			var auto = Object.FindObjectOfType<UIAutoBattlePanel>();
			// Auto battle is switched on first so the joystick switch is seen turning it off.
			auto.autoBattleBtn.value = true;
			GameObject.Find("control joystick").SendMessage("OnClick");
			Assert.Equal(OS_ControlInput.INPUT_MODE.joystick, OS_ControlInput.instance.inputMode);
			Assert.False(auto.autoBattleBtn.gameObject.activeSelf);
			Assert.False(auto.autoBattleBtn.value);
			Assert.False(GameObject.Find("control touch").GetComponent<UIToggle>().value);
			Assert.Equal((int)OS_ControlInput.INPUT_MODE.joystick, PlayerPrefs.GetInt("DF_INPUT_MODE"));
		}
	}
}
