/*
 * Shows floating text over world targets, with one HUDText per target. addText drops entries whose
 * object is inactive, then adds the string to the target's entry or creates a pooled one under
 * this panel that follows the target.
 */
using UnityEngine;
using System.Collections.Generic;

public class HUDTextPanel : DorroRix.MonoSingletonBase<HUDTextPanel>
{
		HUDText hudText;
		UIFollowTarget uiFollowTarget;

		public PoolableObject hudTextPrefab;

		public List<HUDText> hudTextList;

		// Use this for initialization
		void Start ()
		{

		}

		public void addText (string str, Transform target)
		{
				// Iterates backward so that RemoveAt does not shift entries still to be checked.
				for (int i = hudTextList.Count; i > 0; i--) {
						
						if (!hudTextList [i - 1].gameObject.activeInHierarchy) {
								hudTextList.RemoveAt (i - 1);
						}
				}



				HUDText text = hudTextList.Find (o => o.followTarget.target == target);

				if (text != null) {
						text.Add (str, Color.white, 1);
				} else {
						HUDText hudText = GameUtil.createPoolable<HUDText> (hudTextPrefab, transform);
						hudText.followTarget.target = target;
						hudText.followTarget.gameCamera = DorroRix.GameController.instance.gameCamera;
						hudText.followTarget.uiCamera = DorroRix.GameController.instance.guiCamera;
						hudText.Add (str, Color.white, 1);
						hudTextList.Add (hudText);
				}



		}

}
