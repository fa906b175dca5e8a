/*
 * Keeps the recording-share UI in step with reward and recording state. updateContents shows the
 * reward panel when the server allows a reward and writes the daily coin amount into the label. It
 * shows the share button only when a recording exists. It runs in Start and whenever a recording
 * stops or the share status changes.
 */
using UnityEngine;
using DorroRix;

public class BRANELORRecordingShareButton : MonoBehaviour
{

    public UILabel lblRewardCnt;
    public UIPanel pnlReardInfoPanel;
    public UIButton shareButton;

    void OnEnable()
    {
        // Static events hold on to their handlers, so each subscription here is paired with a
        // removal in OnDisable. Without that removal, a disabled or destroyed button would still
        // be called.
        BRANELOREveryPlayControl.OnRecordingStopped += BRANELOREveryPlayControl_OnRecordingStopped;
        BRANELORServerRewardRequestManager.OnRecordingShareStatusUpdated += BRANELORServerRewardRequestManager_OnRecordingShareStatusUpdated;
    }

    private void BRANELORServerRewardRequestManager_OnRecordingShareStatusUpdated()
    {
        updateContents();
    }

    private void Start()
    {
        updateContents();
    }

    bool canReceiveReward()
    {
        return BRANELORServerRewardRequestManager.instance.canReceiveReward();
    }
    bool canShareRecord()
    {
        return BRANELOREveryPlayControl.instance.hasRecord;
    }

    void updateContents()
    {
        pnlReardInfoPanel.gameObject.SetActive(canReceiveReward());
        lblRewardCnt.text = DorroRix.BRANELORServerGameSettingConfigManager.instance.config.videoShareDailyRewardCoin.ToString(AppConfig.kScoreFormat);
        shareButton.gameObject.SetActive(canShareRecord());

    }

    private void BRANELOREveryPlayControl_OnRecordingStopped()
    {
        updateContents();
    }
    private void OnDisable()
    {
        BRANELOREveryPlayControl.OnRecordingStopped -= BRANELOREveryPlayControl_OnRecordingStopped;
        BRANELORServerRewardRequestManager.OnRecordingShareStatusUpdated -= BRANELORServerRewardRequestManager_OnRecordingShareStatusUpdated;
    }

    void onClickRecordingShare()
    {
        BRANELOREveryPlayControl.instance.shareVideo();
    
        
    }
}
