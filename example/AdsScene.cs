// The host's ad placements (AdMob banner and interstitials, AdColony and Tapjoy rewarded videos), kept
// with the persistent singletons, and the round's video reward offer and recording share, as the
// scene files wire them.
using System.Collections.Generic;
using System.Reflection;
using DorroRix;
using Lanlara.Util;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>A field the scene file keeps although the script hides it ([SerializeField]).</summary>
	static void Serialized(object target, string field, object value)
	{
		// GetField with Instance, Public and NonPublic reaches a private field declared on the
		// target's own runtime type, but not a private field declared on a base class. If the name
		// is not found, GetField returns null and SetValue then throws a NullReferenceException.
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
	}

	/// <summary>
	/// The placement name does three jobs: it names the object ("admob banner"), it is the
	/// placement_id other components look it up by ("banner"), and with an "admob-" prefix it is
	/// the unit id ("admob-banner"). Every AdMob placement made here is set to the bottom position,
	/// whatever its type.
	/// </summary>
	static PlacementBase Admob(Transform parent, string placement, BRANELORAdmobPlacementObject.AD_TYPE type)
	{
		var ad = Add<BRANELORAdmobPlacementObject>("admob " + placement, parent);
		ad.placement_id = placement;
		ad.adType = type;
		ad.adposition = GoogleMobileAds.Api.AdPosition.Bottom;
		// The chained assignment gives Android and iOS the same unit id.
		ad.admob_placement_id_android = ad.admob_placement_id_ios = "admob-" + placement;
		return ad;
	}

	/// <summary>
	/// The Tapjoy id and the placement_id are the same string, so the id that the video reward
	/// entries name is also the one passed to Tapjoy. rewardType sets which currency the video is
	/// tied to.
	/// </summary>
	static PlacementBase Tapjoy(Transform parent, string placement, VedioRewardInfo.REWARD_TYPE reward)
	{
		var ad = Add<BRANELORTapjoyPlacementObject>("tapjoy " + placement, parent);
		ad.placement_id = ad.tapjoy_placement_id = placement;
		ad.rewardType = reward;
		return ad;
	}

	/// <summary>
	/// Every placement is a child of one "ads" node under the given root. The test menu on the root
	/// keeps direct references to three of them.
	/// </summary>
	static void Placements(GameObject root)
	{
		Transform ads = Node("ads", root.transform).transform;
		var menu = root.AddComponent<UIMCSTestGUIMenu>();
		menu.testPlacement1 = Admob(ads, "banner", BRANELORAdmobPlacementObject.AD_TYPE.banner);
		menu.testPlacement2 = Admob(ads, "startup", BRANELORAdmobPlacementObject.AD_TYPE.interstitial);
		// This interstitial is kept only by its id. The game over menu's ad button finds it by
		// setting its placement_id to "game_result".
		Admob(ads, "game_result", BRANELORAdmobPlacementObject.AD_TYPE.interstitial);
		// The AdColony placement uses the same "startup" placement_id as the AdMob interstitial
		// above, so two networks are registered under one id.
		var colony = Add<BRANELORAdColonyPlacementObject>("adcolony startup", ads);
		colony.placement_id = "startup";
		colony.weight = 0;
		colony.adcolony_zone_id_android = colony.adcolony_zone_id_ios = "adcolony-startup";
		colony.rewardType = VedioRewardInfo.REWARD_TYPE.none;
		// The ids "video_tickets" and "video_coins" must match the placement_id of the
		// VedioRewardInfo entries in RoundRewards, and the reward types match too: tickets with
		// tickets, coins with coins.
		menu.testPlacement3 = Tapjoy(ads, "video_tickets", VedioRewardInfo.REWARD_TYPE.tickets);
		Tapjoy(ads, "video_coins", VedioRewardInfo.REWARD_TYPE.coins);
		var share = root.AddComponent<BRANELORServerRewardRequestManager>();
		// The persistent counter is created here, and its DF_KEY is set through reflection. The
		// plain persistent ints elsewhere set DF_KEY with an object initializer instead.
		share.todayShareCnt = new BRANELORDailyPersistentInt();
		Serialized(share.todayShareCnt, "DF_KEY", "DF_TODAY_SHARE_CNT");
	}

	/// <summary>Recording: the everyplay window and its controls.</summary>
	static void Recording()
	{
		// The everyplay node is a root (its parent is null) and carries both controls. The control
		// panel and the thumbnail nest under it.
		var everyplay = Node("everyplay", null, typeof(BRANELOREveryPlayControl), typeof(EveryPlayWindowControl)).GetComponent<BRANELOREveryPlayControl>();
		everyplay.controlPanel = Panel("recording controls", everyplay.transform).gameObject;
		Node("thumbnail", everyplay.controlPanel.transform, typeof(UITexture), typeof(EveryplayAnimatedThumbnailOnNGUI), typeof(BRANELORThumbManager));
	}

	/// <summary>The game over menu's video reward offer, recording share and ad button.</summary>
	static void RoundRewards(Lanlara.GameOverMenuPanel menu)
	{
		// The offer sits under panelContents, so it is shown and hidden with the rest of the game
		// over contents. The menu's panels must already be assigned before this method runs.
		var video = Add<UIMCS_VideoRewardPanel>("video reward", menu.panelContents.transform);
		video.isHowToInformed = new BRANELORPersistentInt { DF_KEY = "DF_VIDEO_REWARD_HOW_TO" };
		// The two entries check the same ticket condition against the same value 0, one as
		// less-or-equal and one as more. Each names the Tapjoy placement that Placements built for
		// the same reward type.
		video.infos = new List<VedioRewardInfo>
		{
			new VedioRewardInfo { reward_type = VedioRewardInfo.REWARD_TYPE.tickets, condition = VedioRewardInfo.CONDITION.ticket, condition2 = VedioRewardInfo.CONDITION2.lessOrEqaual, conditionValue = 0, placement_id = "video_tickets" },
			new VedioRewardInfo { reward_type = VedioRewardInfo.REWARD_TYPE.coins, condition = VedioRewardInfo.CONDITION.ticket, condition2 = VedioRewardInfo.CONDITION2.more, conditionValue = 0, placement_id = "video_coins" },
		};
		// Clicking the button sends "openVideoAds" to the video reward panel's object. The
		// returned button object then gets the reward count label and the reward icon as children.
		GameObject btn = Button("btn video", video.transform, video.gameObject, "openVideoAds", "Watch a video");
		btn.AddComponent<UIMCSVideoRewardButton>().lblRewardCount = Label("reward count", btn.transform);
		Node("reward icon", btn.transform, typeof(UISprite), typeof(UIMCS_RewardMoneyTypeIcon)).GetComponent<UIMCS_RewardMoneyTypeIcon>().iconSpriteNames = new[] { "icon_ticket", "icon_coin", "" };

		var share = Add<BRANELORRecordingShareButton>("recording share", menu.panelBottomMenu.transform);
		share.lblRewardCnt = Label("reward", share.transform);
		share.pnlReardInfoPanel = Panel("reward info", share.transform);
		// The added UIButton is what the share component keeps. Host.Press skips this button
		// whenever that UIButton reports it is not enabled.
		share.shareButton = Button("btn share recording", share.transform, share.gameObject, "onClickRecordingShare", "Share recording").AddComponent<UIButton>();

		// The placement_id "game_result" ties this button to the AdMob interstitial registered
		// under that id in Placements.
		Node("btn ad", menu.panelBottomMenu.transform, typeof(UIImageButton), typeof(UIButtonMessage), typeof(OpenPlaceMentButton)).GetComponent<OpenPlaceMentButton>().placement_id = "game_result";
	}
}
