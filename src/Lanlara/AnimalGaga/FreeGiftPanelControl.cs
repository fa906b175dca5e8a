/*
 * Keeps a free-gift panel in step with the player's free-gift state. It refreshes on Start, on the
 * gift-updated event while enabled, and about once a second from Update. Each refresh shows either
 * the available or the unavailable widget, writes a countdown when the gift is unavailable, and
 * always resets the coin price label from the server game-setting config.
 */
using UnityEngine;
using System;
using System.Collections;
using DorroRix;

namespace Lanlara.AnimalGaga
{
  public class FreeGiftPanelControl : MonoBehaviour
  {
    public UILabel timeRemaing;
    public UILabel lblFreeGiftBuyPrice;
    public UIWidget widgetFreeGiftAvailable;
    public UIWidget widgetFreeGiftUnavailable;
    
    public float checkTimer = 0;
    private float checkTime = 1;
    
    private void OnEnable()
    {
      OSPlayerFreeGift.OnPlyerFreeGiftUpdated += OSPlayerFreeGift_OnPlyerFreeGiftUpdated;
    }
    
    void OSPlayerFreeGift_OnPlyerFreeGiftUpdated ()
    {
      updateContents();
    }
    
    private void OnDisable()
    {
      OSPlayerFreeGift.OnPlyerFreeGiftUpdated -= OSPlayerFreeGift_OnPlyerFreeGiftUpdated;
    }

    // Use this for initialization
    void Start ()
    {
      updateContents();
    }

    private void updateContents()
    {
      bool freeGiftAvilable = OSPlayerFreeGift.instance.isFreeGiftAvailable();
      widgetFreeGiftAvailable.gameObject.SetActive(freeGiftAvilable);
      widgetFreeGiftUnavailable.gameObject.SetActive(!freeGiftAvilable);

      if(!freeGiftAvilable)
      {
        TimeSpan remainingTimeSpan = OSPlayerFreeGift.instance.remaingTimeSpan();

        
				// Under an hour it shows minutes and seconds (42m07s gives "42:07"); otherwise
				// hours and minutes (2h05m gives "2:05"). TimeSpan.Hours drops whole days, so 1
				// day 3 hours shows 3.
				if(remainingTimeSpan.TotalHours < 1)
        {
					timeRemaing.text = string.Format(TextManager.GetText("{0}:{1:00}sec remaining"), remainingTimeSpan.Minutes,remainingTimeSpan.Seconds);          
        }
        else
        {
					timeRemaing.text = string.Format(TextManager.GetText("{0}:{1:00}min. remaining"), remainingTimeSpan.Hours, remainingTimeSpan.Minutes);
				}
			}
      else
      {
        // Cleared when the gift is available, so no stale countdown remains.
        timeRemaing.text = string.Empty;
      }

			lblFreeGiftBuyPrice.text = BRANELORServerGameSettingConfigManager.instance.config.freeGiftBuyPriceCoin.ToString(AppConfig.kScoreFormat);
    }

    // Update is called once per frame
    void Update ()
    {
      checkTimer += Time.deltaTime;
      
      // The check is strictly greater than one second, and the reset discards any overshoot. With
      // 0.4s frames, for example, a refresh happens at 1.2s, not 1.0s.
      if(checkTimer > checkTime)
      {
        checkTimer = 0;
        
        updateContents();
      }
    }
    
    
    IEnumerator onClickGift()
    {
      yield return null;
      // A frame passes before the box is created; it is closed only once its show coroutine
      // completes.
      UIMCSMessageBox box = BRANELORSysUtil.createUI<UIMCSMessageBox>("panel buy player character");

      yield return StartCoroutine(box.show());

      box.close();

    }
  }
}
