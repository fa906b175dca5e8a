/*
 * Grants a coin reward for sharing a gameplay recording. syncData takes the next allowed reward
 * time, a Unix timestamp, from server data under "recordingshare". When an upload completes and
 * the current UTC time has reached that moment, a click carrying the video id and the configured
 * coin amount is sent to the server. On success, the daily share count is set, listeners are
 * notified and an alert is shown.
 */
using System;
using System.Collections;
using UnityEngine;
using DorroRix;

public class BRANELORServerRewardRequestManager : MonoSingletonBase<BRANELORServerRewardRequestManager>
{
    public BRANELORDailyPersistentInt todayShareCnt;
    string key = "recordingshare";
    /// <summary>
    /// Only syncData changes this value; the success path does not. canReceiveReward therefore
    /// keeps giving the same answer until server data is synced again.
    /// </summary>
    double nextRewardAvailableTime;

    public static event Action OnRecordingShareStatusUpdated;

    private void OnEnable()
    {
        Everyplay.UploadDidComplete += Everyplay_UploadDidComplete;
    }
    public void syncData(Hashtable r)
    {
        if (r.ContainsKey(key))
        {
            nextRewardAvailableTime = r.getDouble(key);
        }

    }

    public void Everyplay_UploadDidComplete(int videoId)
    {
        if (canReceiveReward())
        {
            BRANELORServerUtil.instance.sendClick(
            ()=>
            {
                print("ok");
                if (todayShareCnt.val==0)
                {
                    todayShareCnt.val = 1;
                }
                if(OnRecordingShareStatusUpdated!=null)
                {
                    OnRecordingShareStatusUpdated();
                }
                KKHomeManager.instance.alert("REWARD_COMPLETE_TITLE", "Chekc your inbox for reward");
            },
            ()=>
            {
                print("fail");
            },
            "click_code"
            , this.key
            , "click_id"
            , string.Format("rocording_{0}", videoId)
            ,"reward_type"
            ,"coins"
            ,"reward_value"
            ,BRANELORServerGameSettingConfigManager.instance.config.videoShareDailyRewardCoin
            );
        }

    }

    public bool hasShareHistory()
    {
        return nextRewardAvailableTime > 0;
    }

    private void OnDisable()
    {
        Everyplay.UploadDidComplete -= Everyplay_UploadDidComplete;
    }
    public bool canReceiveReward()
    {
        var nextRewardAvailableDate = BRANELORSysUtil.UnixTimeStampToDateTime(nextRewardAvailableTime);
        if (OSTimeManager.instance.UTCNow >= nextRewardAvailableDate)
        {
            return true;
        }
        return false;
    }
}
