/*
 * Spawns skill buttons on a timer into a fixed row of slots and keeps the row packed and chained.
 * Start clones the table's first child until there are skillMaxCount slot markers and sizes slots
 * to match. Each new button flies from a start point to the first empty marker, takes that slot
 * and joins chains through the UISkillGroup on this object. When a button is consumed its slot
 * clears, later buttons slide left, and all chains are rebuilt.
 */
using UnityEngine;
using System;
using System.Collections;
using Holoville.HOTween;
using System.Collections.Generic;
using DorroRix;

/*
   스킬 패널.. ui다.
*/
public class UISkillPanel : MonoBehaviour {

	public UITable table;
	public UISkillBtn skillBtnPrefab;
	public UIPanel panelBtns;
	public Transform ePos;
	public Transform sPos;
	public float skillGenRateBase = 1; //1p 면 1배 , 2p 면 2배
	public int skillMaxCount = 5;
	
	public UISkillBtn[] slots;
	
	public float genTimeBase;
	public float genTimeRandomMin;
	public float gentTimeRandomMax;
	
	public string sfxGenSkill;

	UISkillGroup skillGroup;

	/*
	   스킬 생성 시간
	*/
	float nextGenTime;
	float elapsed;

	void OnEnable()
	{
		UISkillBtn.OnSkillConsumed += HandleOnSkillConsumed;
	}
	
	void HandleOnSkillConsumed (UISkillBtn obj)
	{
		for(int i = 0; i < slots.Length; ++i)
		{
			if(slots[i] == obj)
			{
				slots[i] = null;
				break;
			}
		}
		StartCoroutine(coReposition());
	}
	
	void OnDisable()
	{
		UISkillBtn.OnSkillConsumed -= HandleOnSkillConsumed;
	}
	
	void Awake()
	{
		skillGroup = this.GetComponent<UISkillGroup>();
	}

	// Use this for initialization
	void Start () 
	{
		GameObject tableChild = table.transform.GetChild(0).gameObject;
		// The original child plus skillMaxCount - 1 clones gives one marker per slot: 5 slots need
		// 4 clones.
		for(int i = 0; i < skillMaxCount - 1; ++i)
		{
			GameObject skill = GameObject.Instantiate(tableChild) as GameObject;
			skill.transform.parent = table.transform;
			skill.transform.localScale = Vector3.one;
		}

		slots = new UISkillBtn[skillMaxCount];
		
		table.Reposition ();
		table.GetComponent<UI_CenterChildren>().repositionNow = true;
		
		// Only this first delay is scaled by skillGenRateBase: with base 2, rate 2 and random 0–1,
		// the first spawn waits 4–5 s and later ones wait 2–3 s.
		nextGenTime = genTimeBase * skillGenRateBase + UnityEngine.Random.Range (genTimeRandomMin, gentTimeRandomMax);
	}
	
	// Update is called once per frame
	void Update () 
	{
		elapsed += Time.deltaTime;
		if(elapsed > nextGenTime)
		{
			// Reset to zero instead of subtracting, so time past the threshold is dropped.
			elapsed = 0;
			nextGenTime = genTimeBase + UnityEngine.Random.Range (genTimeRandomMin, gentTimeRandomMax); ;
			genSkill();
		}
	}
	
	void genSkill()
	{
		// When the row is full the timer has already restarted, so a skipped spawn waits a full
		// interval.
		if(isSlotFull()) return;
		UISkillBtn btn = BRANELORSysUtil.instantiateUIPrefab<UISkillBtn>(panelBtns.transform, skillBtnPrefab.gameObject, getGenPosition());
		btn.setSkill (OSSkillManager.instance.pickSkill());
		
		// Found before fillSlot, so the tween target and the chosen slot are the same first empty
		// index.
		Vector3 destPos = getDestinationPosition();
		HOTween.To (btn.transform, 0.2F, new TweenParms().Prop("position", destPos).Ease(EaseType.EaseOutBounce));
		
		fillSlot(btn);
		
		// Must follow fillSlot because addToChainGroup finds the button by its slot index.
		addToChainGroup (btn);
		
		AudioController.Play(sfxGenSkill);
	}
	
	Vector3 getGenPosition()
	{
		return new Vector3(sPos.position.x, ePos.position.y, 0);
	}
	
	Vector3 getDestinationPosition()
	{
		int emptySlot = getEmptySlotIndex();
		Transform dest = table.transform.GetChild(emptySlot);
		return dest.position;
	}
	
	void fillSlot(UISkillBtn btn)
	{
		for(int i = 0; i < slots.Length; ++i)
		{
			if(slots[i] == null)
			{
				slots[i] = btn;
				break;
			}
		}
	}

	void addToChainGroup (UISkillBtn btn)
	{
		for(int i = 0; i < slots.Length; ++i)
		{
			if(slots[i] == btn)
			{
				// Slot 0 has no left neighbour, so it always starts a new group.
				if(i == 0)
					skillGroup.tryAddingToChain(null, btn);
				else
					skillGroup.tryAddingToChain(slots[i-1], btn);
				break;
			}
		}
	}

	void refreshChain ()
	{
		print ("refreshChain");
		// Chains are rebuilt left to right so each button meets its final neighbour in order.
		skillGroup.clear ();
		for(int i = 0; i < slots.Length; ++i)
		{
			print ("slots: " + i + " : " + slots[i]);
			if(slots[i] != null)
				addToChainGroup (slots[i]);
		}
	}
	
	int getEmptySlotIndex()
	{
		for(int i = 0; i < slots.Length; ++i)
		{
			if(slots[i] == null)
			{
				return i;
			}
		}
		return -1;
	}
	
	bool isSlotFull()
	{
		return getEmptySlotIndex() == -1;
	}

	IEnumerator coReposition ()
	{
		yield return null;
		// One pass moves each button at most one slot: [A,_,B] becomes [A,B,_], but [A,_,_,B] only
		// becomes [A,_,B,_].
		for(int i = 1; i < slots.Length; ++i)
		{
			if(slots[i] != null && slots[i-1] == null)
			{
				slots[i-1] = slots[i];
				slots[i] = null;
				Vector3 toPos = table.transform.GetChild(i-1).position;
				HOTween.To(slots[i-1].transform, 0.2F, new TweenParms().Prop("position", toPos).Ease(EaseType.EaseOutBounce));
				// Waits a frame after each move before checking the next slot.
				yield return null;
			}
		}
		// Chains are rebuilt from the new slot order once shifting ends.
		refreshChain ();
	}
	
}
