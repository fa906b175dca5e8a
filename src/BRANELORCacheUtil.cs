/*
 * Tracks cache expiry times per key in PlayerPrefs. initCache stores now plus a duration in
 * minutes as the expiry only when none exists yet, and it always stores the duration.
 * needRefreshCache compares the expiry with OSTimeManager's UTC clock. Once the expiry has passed,
 * resetCache advances it by the stored duration, which defaults to 60. For the "cache_profile" key
 * it also deletes every file in the profile cache directory.
 */
using UnityEngine;
using System.IO;
using System;

public class BRANELORCacheUtil : MonoBehaviour {

	//인터벌 체크를 통해서 캐시를 초기화하는 기능의 모듈

	//인터벌 체크 업데이트용.
	public static string k_CacheKey_prefix = "DF_CACHE_KEY_";

	// Use this for initialization
	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
	
	}

	public static string getCacheDFPrefix(string key)
	{
		return k_CacheKey_prefix + key;
	}

	public static string getCacheIntervalPrefix(string key)
	{
		return k_CacheKey_prefix + "INTERVAL_" + key;

	}

	public static void initCache(string key, int durationInMinutes)
	{

		if (PlayerPrefs.GetString(getCacheDFPrefix(key), string.Empty).Equals(string.Empty))
		{
            var now = OSTimeManager.instance.UTCNow.AddMinutes(durationInMinutes);
            print("extime init"+now);
			PlayerPrefs.SetString(getCacheDFPrefix(key), now.ToBinary().ToString ());
			PlayerPrefs.Save();
		}
		PlayerPrefs.SetInt(getCacheIntervalPrefix(key), durationInMinutes);
		PlayerPrefs.Save();
	}

	public static bool  needRefreshCache(string key)
	{
        // initCache must run first for this key, because an empty stored string makes
        // Convert.ToInt64 throw. Example: 30 minutes set at 12:00 expires at 12:30, so a check at
        // 12:31 returns true and sets the next expiry to 13:01.
        var oldDate = System.DateTime.FromBinary(Convert.ToInt64(PlayerPrefs.GetString(getCacheDFPrefix(key))));
        if (oldDate < OSTimeManager.instance.UTCNow)
		{
			resetCache(key);

			if(key.Equals("cache_profile"))
			{
				clear_profile_cache();
			}

			return true;
		}
		return false;
	}

	public static void resetCache(string key)
	{
		
		int min = PlayerPrefs.GetInt(getCacheIntervalPrefix(key), 60);
        var now = OSTimeManager.instance.UTCNow.AddMinutes(min);
        PlayerPrefs.SetString(getCacheDFPrefix(key), now.ToBinary().ToString ());
		PlayerPrefs.Save();


	}

	static void clear_profile_cache()
	{
		print("clear_profile_cache");
		//캐시 초기화
		DirectoryInfo di = new DirectoryInfo(KakaoLBManager.getFBCacheDir());
		
		
		foreach (FileInfo file in di.GetFiles())
		{
			file.Delete();
		}
	}
}
