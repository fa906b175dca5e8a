/*
 * Models one skill button that can be consumed once by a click. On click it finds its chain group,
 * passes the group's size as the chain level to the skill manager, then has the group play every
 * member's consume effect. The consume effect raises OnSkillConsumed and destroys the button after
 * a short delay. Chain visuals are hidden on Awake and shown by drawChain, tinted by chain level.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using DorroRix;


namespace DorroRix {

public class UISkillBtn : MonoBehaviour {
	public static event Action<UISkillBtn> OnSkillConsumed;
	
	public OSSkillDB.SKILL_TYPE skillType;
	
	public UISpriteAnimation animChainActive;
	public UISpriteAnimation animConsume;
	public UIPanel panelBtn;
	public UISprite spriteChain;
	
	public Color[] chainColors;

	void Awake () {
		animChainActive.gameObject.SetActive(false);
		animConsume.gameObject.SetActive(false);
		spriteChain.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Set on the first click and never cleared, so later clicks do nothing; the button is
	/// destroyed after consumption anyway.
	/// </summary>
	bool consumed = false;
	public void OnClickSkill()
	{
		if(!consumed) {
			consumed = true;
			print("OnClickSkill");
			UISkillChainGroup chainGroup = UISkillGroup.instance.getChainGroup(this);
			OSSkillManager.instance.consumeSkill(this, chainGroup.chainLevel());
			chainGroup.onSkillConsumed();
		}
	}

	public void effectConsumeSkill()
	{
		animConsume.gameObject.SetActive(true);
		
		if(OnSkillConsumed != null)
			OnSkillConsumed(this);

		StartCoroutine(coDestroy());
	}

	public void clearChain()
	{
		animChainActive.gameObject.SetActive(false);
		animConsume.gameObject.SetActive(false);
		spriteChain.gameObject.SetActive(false);
	}
	
	IEnumerator coDestroy()
	{
		// The panel hides after 0.2 s, and the GameObject is destroyed 0.25 s later, about 0.45 s
		// after the effect starts.
		yield return new WaitForSeconds(0.2F);
		panelBtn.gameObject.SetActive(false);
		yield return new WaitForSeconds(0.25F);
		Destroy(this.gameObject);
	}

	public bool canChain(UISkillBtn next)
	{
		// Only buttons of the same skill type can link into one chain.
		return this.skillType == next.skillType;
	}
	
	public void drawChain()
	{
		StartCoroutine(coDrawChain());
	}
	
	IEnumerator coDrawChain()
	{
		yield return new WaitForSeconds(0.2F);
		spriteChain.gameObject.SetActive(true);
		UISkillChainGroup chainGroup = UISkillGroup.instance.getChainGroup(this);
		if(chainGroup.chainLevel() > 1) {
			foreach(UISkillBtn each in chainGroup.skillBtns) {
				each.animChainActive.gameObject.SetActive(true);
				// Colour index is level minus one: a level 2 chain uses chainColors[1] and level 3
				// uses chainColors[2], so the array needs an entry for each level up to the chain
				// cap.
				each.animChainActive.GetComponent<UISprite>().color = chainColors[chainGroup.chainLevel() - 1];
			}
		}
	}

	public void setSkill(OSSkillDB.SKILL_TYPE S)
	{
		OSSkillDB db = OSSkillManager.instance.getSkillDB(S);
		skillType = db.skill_type;
		GetComponentInChildren<UIButton>().normalSprite = db.skill_sprite_nm;
	}
}
}
