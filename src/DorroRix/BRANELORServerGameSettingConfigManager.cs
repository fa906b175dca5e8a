/*
 * Holds game settings sent by the server. syncData looks up the entry named by key in the given
 * object and decodes it into ServerGameConfig with Prime31's Json. The public fields must match
 * the server's field names. A missing entry leaves the previous config in place.
 */
using System;
using Prime31;

namespace DorroRix
{
	//선언적
	[Serializable]
	public class ServerGameConfig
	{
		public int videoShareDailyRewardCoin;
		public int videoAdsRewardCoinsCount;
		public int videoAdsRewardTicketsCount;
		public float adsPlacementShowChance_game_result;

		public int freeGiftBuyPriceCoin;
		public int rewardPerFacebookInvite;
		public int maxFBInviteADay;

		public string installPage;

		public int fbLikeRewardCoin;
		public int fbLikeRewardTicket;
		public float fbLikeBtnShowRate;
        public string csEmail;
        public string androidPackageName;
        public string iosAppleId;
    }

	public class BRANELORServerGameSettingConfigManager : MonoSingletonBase<BRANELORServerGameSettingConfigManager>
	{	
		public ServerGameConfig config;
		public string key;
		
		
		public void syncData(Object level)
		{
			Object o = level.getObject(key);
			if (o!=null)
			{
				config = Json.decodeObject<ServerGameConfig>(o);
			}
		}
		
	}
}
