/*
 * Fills a video reward button from a VedioRewardInfo: the child icon component gets the reward
 * type, and the label shows the reward value formatted with AppConfig.kScoreFormat.
 */
using UnityEngine;
using Lanlara.Util;

namespace DorroRix
{
    public class UIMCSVideoRewardButton : MonoBehaviour
    {

        public UILabel lblRewardCount;

        void Start()
        {

        }

        void Update()
        {

        }

        public void setRewardInfo(VedioRewardInfo info)
        {
            GetComponentInChildren<UIMCS_RewardMoneyTypeIcon>().rewardType = info.reward_type;
            lblRewardCount.text = info.reward_value.ToString(AppConfig.kScoreFormat);
        }
    }
}
