/*
 * Tracks runs of adjacent same-type skill buttons as chain groups, each capped at three buttons.
 * UISkillPanel passes each button with its left neighbour to tryAddingToChain. A matching
 * neighbour's group takes the button unless that group is full; otherwise a new group starts.
 * Consuming a group plays each member's effect and drops the group, while clear hides all chain
 * visuals and empties the list so groups can be rebuilt.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/*
   스킬이 분사되어서 체인이 만들어진 그룹에 대한 관리를 담당
*/
namespace DorroRix
{
	public class UISkillGroup : MonoSingletonBase<UISkillGroup>
	{
		public List<UISkillChainGroup> groups;

		public UISkillGroup ()
		{
			
		}

		/// <summary>
		/// A null previous marks the leftmost slot; a null current changes nothing.
		/// </summary>
		public void tryAddingToChain(UISkillBtn previous, UISkillBtn current)
		{
			print (" >> p:" + previous + " c:" + current);
			// current가 가장 처음일때
			if (previous == null && current != null) 
			{
				createNewGroup (current);
			} 
			else if (previous != null && current != null) 
			{
				if (previous.canChain (current)) 
				{
					UISkillChainGroup chainGroup = getChainGroup(previous);
					// A full group forces a new one, so four same-type buttons in a row form
					// groups of 3 and 1.
					if(chainGroup.isFull())
						createNewGroup (current);
					else
					{
						chainGroup.addSkillBtn(current);
						// Every group is redrawn, not only the one that grew.
						redrawChain();
					}
				} 
				else 
				{
					createNewGroup(current);
				}
			}
		}

		public void clear()
		{
			foreach(UISkillChainGroup eachG in groups)
			{
				foreach(UISkillBtn eachB in eachG.skillBtns)
				{
					eachB.clearChain();
				}
			}
			groups.Clear();
		}

		void createNewGroup(UISkillBtn btn)
		{
			UISkillChainGroup chainGroup = new UISkillChainGroup();
			chainGroup.addSkillBtn (btn);
			groups.Add (chainGroup);
		}
		
		/// <summary>
		/// Linear search over groups; returns null when no group holds the button.
		/// </summary>
		public UISkillChainGroup getChainGroup(UISkillBtn btn)
		{
			foreach (UISkillChainGroup each in groups) 
			{
				if(each.hasSkillBtnInGroup(btn))
					return each;
			}
			return null;
		}

		void redrawChain ()
		{
			foreach (UISkillChainGroup each in groups) 
			{
				each.redrawChain();	
			}
		}

		public void onSkillConsumed (UISkillChainGroup chainGroup)
		{
			groups.Remove (chainGroup);
		}
	}

	[System.Serializable]
	public class UISkillChainGroup
	{
		public List<UISkillBtn> skillBtns;
		/// <summary>
		/// Static, so every chain group shares the same cap.
		/// </summary>
		static int maxSkillNumInChain = 3;

		public UISkillChainGroup ()
		{
		}

		public bool isFull ()
		{
			return skillBtns.Count >= maxSkillNumInChain;
		}

		public bool hasSkillBtnInGroup (UISkillBtn btn)
		{
			return skillBtns.Contains(btn);
		}
		
		public void addSkillBtn(UISkillBtn btn)
		{
			// Created lazily because the constructor leaves the list unset.
			if(skillBtns == null)
				skillBtns = new List<UISkillBtn>();

			skillBtns.Add(btn);
		}
		
		public void redrawChain()
		{
			// Stops one short of the end, so the last button draws no link: three buttons call
			// drawChain on indices 0 and 1.
			for(int i = 0; i < skillBtns.Count - 1; ++i)
			{
				skillBtns[i].drawChain();
			}
		}
		
		public int chainLevel()
		{
			return skillBtns.Count;
		}
		
		public void onSkillConsumed()
		{
			for(int i = 0; i < skillBtns.Count; ++i)
			{
				skillBtns[i].effectConsumeSkill();
			}
			// Runs after the effects, so the group leaves the list only once its buttons have
			// started consuming.
			UISkillGroup.instance.onSkillConsumed(this);
		}
	}
}
