/*
 * Wraps one Tapjoy placement as a PlacementBase. Start waits until the Tapjoy SDK is connected,
 * creates the placement once and requests content; a dismissal requests the next piece, so content
 * is fetched again after each display. Tapjoy's placement events are static and shared by every
 * placement, so each handler compares the placement it receives with its own before acting.
 * requestLoaded turns false when a request goes out and true when it ends, whether it succeeded or
 * failed. A completed video sends a reward claim to the server when rewardType is set and then
 * raises OnVideoComplete.
 */
using UnityEngine;
using System.Collections;
using DorroRix;

namespace Lanlara.Util
{
    public class BRANELORTapjoyPlacementObject : PlacementBase
    {
        public override event System.Action<PlacementBase> OnContentsShow;
        public override event System.Action<PlacementBase> OnContentsHide;
        public override event System.Action<PlacementBase> OnVideoComplete;
        public string tapjoy_placement_id;
        /// <summary>
        /// Null until Start creates it, which happens only after Tapjoy connects; isReady returns
        /// false while it is null.
        /// </summary>
        TapjoyUnity.TJPlacement placement;
        
        /// <summary>
        /// none skips the server reward claim on video completion; any other value is sent as
        /// reward_type.
        /// </summary>
        public VedioRewardInfo.REWARD_TYPE rewardType;

        void OnEnable()
        {
            TapjoyUnity.TJPlacement.OnRequestSuccess += TJPlacement_OnRequestSuccess;
            TapjoyUnity.TJPlacement.OnContentReady += TJPlacement_OnContentReady;
            TapjoyUnity.TJPlacement.OnContentShow += TJPlacement_OnContentShow;
            TapjoyUnity.TJPlacement.OnContentDismiss += TJPlacement_OnContentDismiss;
            TapjoyUnity.TJPlacement.OnRequestFailure += TJPlacement_OnRequestFailure;
            
            OS_PlayerData.OnPlayerDataUpdated += OS_Player_onPlayerUpdated;

            // Removed again in OnDisable, like the placement events.
            TapjoyUnity.Tapjoy.OnVideoComplete += Tapjoy_OnVideoComplete;

            base.OnEnable();
        }

        /// <summary>
        /// The video-complete event carries no placement, so isShowed limits rewards to instances
        /// that called show, once per show; a show closed before its video completes pays nothing.
        /// </summary>
        void Tapjoy_OnVideoComplete()
        {
            if (this.isShowed == false)
            {
                return;
            }
            this.isShowed = false;

            if (rewardType != VedioRewardInfo.REWARD_TYPE.none)
            {
                // The claim is a flat key/value list, and each claim gets a new GUID as click_id;
                // reward_value is the configured coin count for coins and the ticket count for
                // every other type, e.g. tickets sends videoAdsRewardTicketsCount. The success
                // callback alerts the player and the failure callback only logs.
                BRANELORServerUtil.instance.sendClick(
                    () =>
                    {
                        KKHomeManager.instance.alert("REWARD_COMPLETE_TITLE", "Chekc your inbox for reward");
                    },
                    () => { print("fail"); },
                    new object[]{
                                "click_code", "video_reward",
                                "click_id", System.Guid.NewGuid().ToString(),
                                "reward_type", rewardType.ToString(),
                                "reward_value", rewardType == VedioRewardInfo.REWARD_TYPE.coins ? BRANELORServerGameSettingConfigManager.instance.config.videoAdsRewardCoinsCount : BRANELORServerGameSettingConfigManager.instance.config.videoAdsRewardTicketsCount
                    }
                    );
            }
            print("tapjoy video complete");
            if (OnVideoComplete != null)
            {
                OnVideoComplete(this);
            }
        }

        void TJPlacement_OnRequestFailure(TapjoyUnity.TJPlacement placement, string error)
        {
            if (placement == this.placement)
            {
                // A failed request still marks the request as finished; only IsContentReady tells
                // whether content can be shown.
                this.requestLoaded = true;
                Debug.Log("BRANELOR_Ads : TJPlacement_OnRequestFailure :" + this.tapjoy_placement_id + " : " + error);
            }
        }

        void TJPlacement_OnContentDismiss(TapjoyUnity.TJPlacement placement)
        {
            if (this.placement == placement)
            {
                if (this.OnContentsHide != null)
                {
                    this.OnContentsHide(this);
                }
                this.isShowed = false;

                // The next request goes out right after the hide listeners run, so new content can
                // load for the next show.
                request();
            }
        }

        void TJPlacement_OnContentShow(TapjoyUnity.TJPlacement placement)
        {
            if (this.placement == placement)
            {
                if (this.OnContentsShow != null)
                {
                    this.OnContentsShow(this);
                }
            }
        }


        void TJPlacement_OnContentReady(TapjoyUnity.TJPlacement placement)
        {
            if (placement == this.placement)
            {
                // Only logs; readiness is read fresh from the placement in isReady rather than
                // stored here.
                Debug.Log("BRANELOR_Ads : : TJPlacement_OnContentReady :" + this.tapjoy_placement_id +" IsContentReady:"+placement.IsContentReady()+" isContentsAvailable"+placement.IsContentAvailable());
            }
        }

        void TJPlacement_OnRequestSuccess(TapjoyUnity.TJPlacement placement)
        {
            if (placement == this.placement)
            {
                Debug.Log("BRANELOR_Ads : : TJPlacement_OnRequestSuccess :" + this.tapjoy_placement_id + " IsContentReady:" + placement.IsContentReady() + " isContentsAvailable" + placement.IsContentAvailable());
                this.requestLoaded = true;
            }
        }

        IEnumerator Start()
        {
            // An empty id skips setup entirely, leaving placement null and the placement never
            // ready.
            if (this.tapjoy_placement_id != string.Empty)
            {
                // Polls once per frame until the SDK reports a connection; there is no time limit.
                while (TapjoyUnity.Tapjoy.IsConnected == false)
                {
                    yield return null;
                }

                if (this.placement == null)
                {
                    print("tapjoy create placement: " + tapjoy_placement_id);
                    placement = TapjoyUnity.TJPlacement.CreatePlacement(tapjoy_placement_id);
                }
                this.preparePlacement();
            
            }
            
        }
        void preparePlacement()
        {
            if (this.tapjoy_placement_id != string.Empty)
            {
				request();
            }
            else
            {
                Debug.LogWarning("BRANELOR_Ads : Tapjoy placement id is empty");
            }
        }


        void OS_Player_onPlayerUpdated()
        {
        }

        void OnDisable()
        {
            TapjoyUnity.TJPlacement.OnRequestSuccess -= TJPlacement_OnRequestSuccess;
            TapjoyUnity.TJPlacement.OnContentReady -= TJPlacement_OnContentReady;
            TapjoyUnity.TJPlacement.OnContentShow -= TJPlacement_OnContentShow;
            TapjoyUnity.TJPlacement.OnContentDismiss -= TJPlacement_OnContentDismiss;
            TapjoyUnity.TJPlacement.OnRequestFailure -= TJPlacement_OnRequestFailure;

            OS_PlayerData.OnPlayerDataUpdated -= OS_Player_onPlayerUpdated;
            TapjoyUnity.Tapjoy.OnVideoComplete -= Tapjoy_OnVideoComplete;
            base.OnDisable();
        }

        void request()
        {
            
            // Skips the request when content is already ready, so a ready piece is not replaced.
            if (isReady() == false)
            {
                this.requestLoaded = false;
                print("BRANELOR_Ads : : request :" + this.tapjoy_placement_id);
                placement.RequestContent();
            }

        }

        public override bool isReady()
        {
            if (placement == null)
            {
                return false;
            }

            var isReady = placement.IsContentReady();
            print("BRANELOR_Ads : BRANELORTapjoyPlacementObject isReady:" + isReady + " :" + tapjoy_placement_id);
            return isReady;
        }
        
        public override bool canSkip()
        {
            // Unlike the AdColony and AdMob placements, a Tapjoy placement can also be skipped
            // while it has no ready content.
            return this.weight == 0 || this.isReady() == false;
        }

        public override bool show()
        {
            print("BRANELOR_Ads : : try to show:" + tapjoy_placement_id);
            if (placement.IsContentReady())
            {
                print("BRANELOR_Ads : : show");
                placement.ShowContent();
                // requestLoaded goes false because the shown content is used up; the dismissal
                // handler then requests more.
                this.requestLoaded = false;
                this.isShowed = true;
                return true;
            }
            print("BRANELOR_Ads : : not ready " + tapjoy_placement_id);
            this.isShowed = false;
            return false;
        }
		public override void hide ()
		{

		}
    }
}
