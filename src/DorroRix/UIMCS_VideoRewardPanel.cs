/*
 * Chooses which video-ad reward offer to show from the player's ticket and coin counts.
 * updateContents runs at Start, on refresh, and after each game over while enabled. It copies the
 * server-configured reward amounts into the infos, then picks the first info whose condition
 * matches and passes it to the first reward button among the children, or hides that button.
 * openVideoAds plays the chosen placement, with a one-time how-to alert first.
 */
using UnityEngine;
using System.Collections.Generic;
using Lanlara.Util;

namespace DorroRix
{
		public class UIMCS_VideoRewardPanel : MonoBehaviour
		{
				/// <summary>
				/// Persisted flag: 0 until the how-to alert has been shown once, then 1.
				/// </summary>
				public BRANELORPersistentInt isHowToInformed;

				public List<VedioRewardInfo> infos;

				/// <summary>
				/// Set by updateContents; null when no info matches.
				/// </summary>
				public VedioRewardInfo activeRewardInfo = null;

				void OnEnable ()
				{
						// Paired with the removal in OnDisable so that a disabled panel does not
						// update on game over.
						GameController.OnGameOver += GameController_OnGameOver;
				}

				void Start ()
				{

						updateContents ();
				}


				void GameController_OnGameOver (GameResultInfo gameResultInfo)
				{
						updateContents ();
				}

				public void refresh ()
				{
						updateContents ();
				}

				void updateContents ()
				{
						activeRewardInfo = null;
						print (" >>>>>>>>    GameProgressManager.GetInstance ().TicketCount:" + GameProgressManager.GetInstance ().TicketCount);
						// Amounts come from the server config by reward type; an info of type none
						// keeps its serialized value.
						foreach (VedioRewardInfo info in infos) {
								if (info.reward_type == VedioRewardInfo.REWARD_TYPE.tickets) {
										info.reward_value = BRANELORServerGameSettingConfigManager.instance.config.videoAdsRewardTicketsCount;
								} else if (info.reward_type == VedioRewardInfo.REWARD_TYPE.coins) {
										info.reward_value = BRANELORServerGameSettingConfigManager.instance.config.videoAdsRewardCoinsCount;
								}
						}

						bool isActive = false;
						// The first match in list order wins. Example: with infos "ticket <= 0"
						// then "ticket > 0" and 3 tickets, the first fails and the second is
						// chosen.
						foreach (VedioRewardInfo info in infos) {

								switch (info.condition) {
								case VedioRewardInfo.CONDITION.ticket:
										if (info.condition2 == VedioRewardInfo.CONDITION2.lessOrEqaual) {

												if (GameProgressManager.GetInstance ().TicketCount <= info.conditionValue) {
														activeRewardInfo = info;
														isActive = true;
												}

										} else if (info.condition2 == VedioRewardInfo.CONDITION2.more) {

												if (GameProgressManager.GetInstance ().TicketCount > info.conditionValue) {
														activeRewardInfo = info;
														isActive = true;
												}
										}

										break;
								case VedioRewardInfo.CONDITION.coins:
										if (info.condition2 == VedioRewardInfo.CONDITION2.lessOrEqaual) {

												if (KKHomeManager.instance._coins_in_possesion <= info.conditionValue) {
														activeRewardInfo = info;
														isActive = true;
												}

										} else if (info.condition2 == VedioRewardInfo.CONDITION2.more) {

												if (KKHomeManager.instance._coins_in_possesion > info.conditionValue) {
														activeRewardInfo = info;
														isActive = true;
												}
										}

										break;
								}

								if (isActive == true)
										break;
						}



						if (isActive == true) {
								// Only the first reward button found among the children,
								// hidden ones included, is updated.
								UIMCSVideoRewardButton btn = this.GetComponentInChildren<UIMCSVideoRewardButton> (true);

								if (btn != null) {
										btn.gameObject.SetActive (true);
										btn.setRewardInfo (activeRewardInfo);
								}
						} else {
								// Requires a UIMCSVideoRewardButton child, active or not.
								this.GetComponentInChildren<UIMCSVideoRewardButton> (true).gameObject.SetActive (false);
						}


				}

				void OnDisable ()
				{
						GameController.OnGameOver -= GameController_OnGameOver;
				}

				void openVideoAds ()
				{
						// The first call shows the how-to alert and plays the ad after OK with
						// false as the second argument; later calls play it at once with true.
						if (isHowToInformed.val == 0) {
								isHowToInformed.val = 1;
								StartCoroutine (
										KKHomeManager.instance.alert ("INFO_TITLE", "REWARD_HOW_TO", () => {

												BRANELORAdsPlacementManager.instance.show (activeRewardInfo.placement_id, false);

										}, "OK")
								);
						} else {

								BRANELORAdsPlacementManager.instance.show (activeRewardInfo.placement_id, true);
						}
				}

		}


		[System.Serializable]
		public class VedioRewardInfo
		{
				public enum REWARD_TYPE
				{
						tickets,
						coins,
						none

				};

				public REWARD_TYPE reward_type = REWARD_TYPE.tickets;

				public int reward_value;

				public enum CONDITION
				{
						ticket,
						coins
				}

				public enum CONDITION2
				{
						lessOrEqaual,
						more
				}

				public CONDITION condition;

				public CONDITION2 condition2 = CONDITION2.lessOrEqaual;

				public int conditionValue = 0;

				public string placement_id;

		}


}
