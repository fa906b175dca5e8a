/*
 * Wraps one AdColony rewarded-video zone as a PlacementBase: show plays the zone's video and marks
 * isShowed, and a successful result from AdColony's V4VC callback is passed on as OnVideoComplete.
 * The callback and the player-data listener are subscribed in OnEnable and removed in OnDisable,
 * so results arrive only while the component is enabled.
 */
using UnityEngine;
using DorroRix;
namespace Lanlara.Util
{
    public  class BRANELORAdColonyPlacementObject : PlacementBase
    {

        public string adcolony_zone_id_android;
        public string adcolony_zone_id_ios;
        public override event System.Action<PlacementBase> OnVideoComplete;

        /// <summary>
        /// Always resolves to the Android zone id; isReady and show both use it.
        /// </summary>
        public string adcolony_placement_id
        {
            get
            {
                return adcolony_zone_id_android;
            }
        }
        public VedioRewardInfo.REWARD_TYPE rewardType;
        void OnEnable()
        {
            AdColony.OnV4VCResult += AdColony_OnV4VCResult;

            OS_PlayerData.OnPlayerDataUpdated += OS_Player_onPlayerUpdated;

            base.OnEnable();
        }
        void OS_Player_onPlayerUpdated()
        {
        }

        void OnDisable()
        {
            AdColony.OnV4VCResult -= AdColony_OnV4VCResult;

            OS_PlayerData.OnPlayerDataUpdated -= OS_Player_onPlayerUpdated;
            base.OnDisable();
        }

        public override bool isReady()
        {
            return AdColony.IsV4VCAvailable(adcolony_placement_id);
        }

        /// <summary>
        /// A placement whose weight is 0 reports that it can be skipped.
        /// </summary>
        public override bool canSkip()
        {
            return this.weight == 0;
        }

        public override bool show()
        {
            if (isReady())
            {
                print("BRANELOR_Ads :ad colony : ready:" + adcolony_placement_id);
                // isShowed is set right after the call returns, without waiting for any AdColony
                // callback.
                AdColony.ShowV4VC(false, adcolony_placement_id);
                
                this.isShowed = true;
                return true;
            }
            print("BRANELOR_Ads :ad colony : not ready:" + adcolony_placement_id );
            this.isShowed = false;
            return false;
        }
		public override void hide ()
		{

		}
        void AdColony_OnV4VCResult(bool success, string name, int amount)
        {
            // The name and amount from AdColony are only logged; listeners receive this placement,
            // not the reward values.
            if (success == true)
            {
                Debug.Log("V4VC SUCCESS: name = " + name + ", amount = " + amount);
                if (OnVideoComplete != null)
                {
                    OnVideoComplete(this);
                }
            }
            else
            {
                Debug.LogWarning("V4VC FAILED!");
            }
        }

    }
}
