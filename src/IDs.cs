/*
 * Stores static strings for the in-app purchase, store links and ad-network setup. Other code
 * reads them through the class name, with no instance needed.
 */
using UnityEngine;

public class IDs : MonoBehaviour
{
  /// <summary>
  /// These are public static fields that are not read-only, so any code can change them while the
  /// game runs.
  /// </summary>
  public static string IAP = "no_ads";
  public static string MoreGames = "https://play.google.com/store/search?q=renlenix&c=apps&hl=en";
  public static string RateURL = "https://play.google.com/store/apps/details?id=com.renlenix.ZigZagZump&hl=en";
  //Ads
  //ADMOB
  public static string AdMobBanID = "YOUR_ADMOB_BANNER_ID";
  public static string AdMobInsID = "YOUR_ADMOB_INTERSTITIAL_ID";
  //AppLovin
  public static string AppLovinID = "YOUR_APPLOVIN_SDK_KEY";
  //AdColony
  public static string AdColonyVersion = "";
  public static string AdColonyAppID = "";
  public static string AdColonyZoneID = "";

  //Upsight
  public static string UpsightToken = "YOUR_UPSIGHT_TOKEN";
  public static string UpsightSecret = "YOUR_UPSIGHT_SECRET";

  void Start()
  {

  }
  void Update()
  {

  }

  public static void ShowUpsight()
  {

  }
}
