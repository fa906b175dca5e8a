using DorroRix;
using UnityEngine;

/// <summary>
/// The review prompt's reward line: the money icon and amount offered for a review.
/// </summary>
public class UIMCS_ConfirmReviewWindow : MonoBehaviour
{
	public UIMCS_RewardMoneyTypeIcon rewardIcon;
	public UILabel lblReward;

	public void setReward(VedioRewardInfo.REWARD_TYPE type, float amount)
	{
		if (rewardIcon != null) rewardIcon.rewardType = type;
		if (lblReward != null) lblReward.text = amount.ToString(AppConfig.kScoreFormat);
	}
}
