/*
 * Shows the icon for a reward type given as an enum name; a null name leaves the icon unchanged.
 */
using UnityEngine;


namespace DorroRix
{
		public class UIMCS_RewardMoneyTypeIcon : MonoBehaviour
		{
				VedioRewardInfo.REWARD_TYPE _rewardType = VedioRewardInfo.REWARD_TYPE.tickets;
				public string[] iconSpriteNames ;
				UISprite sprite;

				void Awake()
				{
						sprite = GetComponent<UISprite> ();
				}

				public VedioRewardInfo.REWARD_TYPE rewardType{
						set{
								_rewardType = value;
								// The enum value indexes iconSpriteNames, so entries must follow
								// REWARD_TYPE order (tickets 0, coins 1).
								sprite.spriteName = iconSpriteNames [(int)_rewardType];
						}
				}

				public void setRewardType (string reward_type)
				{
						if (reward_type != null) {
								rewardType = (VedioRewardInfo.REWARD_TYPE)System.Enum.Parse (typeof(VedioRewardInfo.REWARD_TYPE), reward_type);
						}

				}
		}
}
