/*
 * Drives one AdMob unit, either an interstitial or a smart banner chosen by adType, behind the
 * PlacementBase interface. Start builds the ad object with the Android unit id and hooks its
 * events; interstitials start loading at once, while a banner is created hidden and loads on its
 * first show. Each closed event requests a fresh ad, so a unit reloads after every display. The
 * hided flag records the last show or hide call, and the banner's load handler reads it to decide
 * whether a freshly loaded banner appears.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using System;
using DorroRix;

namespace Lanlara.Util
{
    public class BRANELORAdmobPlacementObject : PlacementBase
    {
        /// <summary>
        /// Read in Start to decide which ad object exists; the other methods branch on it and touch
        /// only that object, so it must not change after Start.
        /// </summary>
        public AD_TYPE adType = AD_TYPE.interstitial;
        public AdPosition adposition;
        public enum AD_TYPE
        {
            interstitial,
            banner,
            
        }
        public string admob_placement_id_android;
        public string admob_placement_id_ios;
         
        InterstitialAd interstitial;
        BannerView bannerView;

        string admob_placement_id;
        /// <summary>
        /// Set once the banner reports a load; show uses it to choose between loading and showing.
        /// </summary>
        bool bannerLoaded;
        /// <summary>
        /// True after hide and false after show; for banners it becomes true in Start, because
        /// Start calls hide.
        /// </summary>
        bool hided= false;

        void OnEnable()
        {
            base.OnEnable();
        }

        // Use this for initialization
        void Start()
        {
            admob_placement_id = admob_placement_id_android;
            if (adType == AD_TYPE.interstitial)
            {
                interstitial = new InterstitialAd(admob_placement_id);

                interstitial.AdLoaded += Interstitial_AdLoaded;
                interstitial.AdClosed += Interstitial_AdClosed;

                loadAd();
            }
            else if (adType == AD_TYPE.banner)
            {
                bannerView = new BannerView(admob_placement_id, AdSize.SmartBanner, adposition);
                bannerView.AdClosed += BannerView_AdClosed;
                bannerView.AdLoaded += BannerView_AdLoaded;
                // Hides the new banner and sets hided, so the load started by a later show is what
                // makes it appear.
                this.hide();
            }
        }

        void BannerView_AdClosed(object sender, EventArgs e)
        {
            loadAd();
        }

        void Interstitial_AdClosed(object sender, EventArgs e)
        {
            loadAd();
        }

        void OnDisable()
        {
            if (adType == AD_TYPE.interstitial)
            {
                interstitial.AdLoaded -= Interstitial_AdLoaded;
                interstitial.AdClosed -= Interstitial_AdClosed;
            }
            else if (adType == AD_TYPE.banner)
            {
                bannerView.AdClosed -= BannerView_AdClosed;
                bannerView.AdLoaded -= BannerView_AdLoaded;
            }
            base.OnDisable();
        }

        void loadAd()
        {
            print("BRANELOR_Ads : BRANELORAdmobPlacementObject load Ad " + admob_placement_id);
            AdRequest request = new AdRequest.Builder().Build();
            if (adType == AD_TYPE.interstitial)
            {
                interstitial.LoadAd(request);
            }
            else if (adType == AD_TYPE.banner)
            {
                bannerView.LoadAd(request);
            }
        }

        private void Interstitial_AdLoaded(object sender, EventArgs e)
        {
            print("BRANELOR_Ads : BRANELORAdmobPlacementObject: adLoaded:" + admob_placement_id);
        }

        private void BannerView_AdLoaded(object sender, EventArgs e)
        {
            bannerLoaded = true;
            // A load that finishes after hide was called leaves the banner hidden until the next
            // show.
            if (hided == false)
            {
                bannerView.Show();
            }
            print("BRANELOR_Ads : BRANELORAdmobPlacementObject: adLoaded:" + admob_placement_id);
        }

        public override bool isReady()
        {
            bool isLoaded = false;
            if (adType == AD_TYPE.interstitial)
            {
                isLoaded = interstitial.IsLoaded();
            }
            else if (adType == AD_TYPE.banner)
            {
                // A banner counts as ready even before it has loaded; show loads it on demand.
                isLoaded = true;
            }
            print("BRANELOR_Ads :BRANELORAdmobPlacementObject:" + isLoaded + " : " + admob_placement_id);
            return isLoaded;
        }
        public override bool canSkip()
        {
            return this.weight == 0;
        }

        public override bool show()
        {
            hided = false;
            
            // The chance comes from the server config; Random.value lies in 0..1 inclusive, so a
            // chance of 0.3 lets about 30% of calls through and a chance of 1 lets all through,
            // which is why banners force it to 1.
            var showChance = BRANELORServerGameSettingConfigManager.instance.config.adsPlacementShowChance_game_result;
            if (adType == AD_TYPE.banner)
            {
                showChance = 1;
            }
            if (UnityEngine.Random.value <= showChance)
            {

                if (adType == AD_TYPE.interstitial)
                {
                    if (interstitial.IsLoaded())
                    {
                        print("BRANELOR_Ads :Admob : show");
                        interstitial.Show();
                        return true;
                    }
                    else
                    {
                        print("BRANELOR_Ads :Admob : not ready:" + admob_placement_id);
                    }
                }
                else if (adType == AD_TYPE.banner)
                {
                    if (!bannerLoaded)
                    {
                        loadAd();
                    }
                    else
                    {
                        bannerView.Show();
                    }
                    // A banner show returns true even when it has only started a load.
                    return true;
                }
            }
            else
            {
                print("BRANELOR_Ads : Admob: showchance missed - " + showChance);
            }
            return false;

        }

        public override void hide()
        {
            if (adType == AD_TYPE.banner)
            {
                print("banner view hide");
                bannerView.Hide();
                hided = true;
            }
        }
    }
}
