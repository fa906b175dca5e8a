/*
 * Drives one gold-bar shop entry: it fills price, quantity and image from GameProgressManager at
 * start, shows an extra-bill event panel with a live countdown while a spot event applies, and
 * starts purchase coroutines on KKHomeManager. product_index is one-based, and every data lookup
 * uses product_index - 1. The panel is refreshed whenever OS_SpotEventManager raises
 * OnSpotEventUpdated while this object is enabled.
 */
using UnityEngine;

public class GoldBarShopControl : MonoBehaviour {
	public int  product_index ;
	public UILabel[] lblQty;
	public UILabel[] lblEventQty;
	public UILabel[] lblPrice;
	
	public UISprite	ribbon;
	public UISprite goldbarImg;
	public string goldbarImgFormatString;
	
	public GameObject pnlEventBill;
	public UILabel lblRemaining;
	public UILabel lblEventBillQty;

	/// <summary>
	/// Event end time; it stays at DateTime.MinValue until an event sets it, which keeps Update
	/// idle.
	/// </summary>
	private System.DateTime endTime;
	private void OnEnable () {
		// Subscribed only while enabled, so a disabled entry gets no callbacks.
		OS_SpotEventManager.OnSpotEventUpdated += HandleOnSpotEventUpdated;
	}
	
	private void OnDisable () {
		OS_SpotEventManager.OnSpotEventUpdated -= HandleOnSpotEventUpdated;
	}
	
	void HandleOnSpotEventUpdated ()
	{
		// All three must hold: the event is valid, its value is positive and this product has an
		// event quantity.
		if (OS_SpotEventManager.instance.isEventValid (@"shop_extra_bill") && OS_SpotEventManager.instance.getSpotEventValue (@"shop_extra_bill") > 0
			&& GameProgressManager.GetInstance().getGoldBar_EventQty(product_index - 1) > 0 ) {
			pnlEventBill.SetActive(true);
			// Shows base plus event quantity, so 100 and 20 display "+120".
			lblEventBillQty.text = "+" + (GameProgressManager.GetInstance().getGoldBar_Qty(product_index - 1) + GameProgressManager.GetInstance().getGoldBar_EventQty(product_index - 1)).ToString();

			endTime = OS_SpotEventManager.instance.getEndHour (@"shop_extra_bill");
			
		} else {
			pnlEventBill.SetActive(false);
		}
	}
	void Update () {
		if (endTime > System.DateTime.MinValue && pnlEventBill.activeInHierarchy) {
			// Counts down against the synced UTC time rather than the device clock.
			System.TimeSpan dt = endTime - OSTimeManager.instance.UTCNow;

			
			if (dt.TotalSeconds >= 0)
			{
				// The hours field (whole days included) is shown only when it is nonzero, so the
				// last hour counts down as minutes and seconds.
				if ((int)dt.TotalHours > 0)
				{
					// The ## placeholder in the localized text is replaced with the time format,
					// so one day, two hours, five minutes and nine seconds display 26:5:9.
					lblRemaining.text = string.Format(TextManager.GetText("SPOT_EVENT_TIME_REMAINING").Replace("##","{0}:{1}:{2}"), (int)dt.TotalHours, dt.Minutes, dt.Seconds);
				}
				else
				{
					lblRemaining.text = string.Format(TextManager.GetText("SPOT_EVENT_TIME_REMAINING").Replace("##","{0}:{1}"), dt.Minutes, dt.Seconds);
				}
			}
			else
			{
				// Once the end time passes the panel is hidden, and since Update checks
				// activeInHierarchy the countdown then stops.
				pnlEventBill.SetActive(false);
			}
		}
	}

	void Start () {
		for ( int i = 0; i < lblPrice.Length; ++i ) {
			lblPrice[i].text = GameProgressManager.GetInstance().getGoldBar_Price(product_index - 1);
		}
		
		for ( int i = 0; i < lblQty.Length; ++i ) {
			lblQty[i].text  = "+" + GameProgressManager.GetInstance().getGoldBar_Qty(product_index - 1).ToString();
		}

		// The format string receives product_index itself, so product 3 fills {0} with 3.
		goldbarImg.spriteName = string.Format(goldbarImgFormatString, product_index);
		
		// Runs once here so the panel is correct before any event update arrives.
		HandleOnSpotEventUpdated();
	}

	void onBuyGoldbar () {
		// Maps products 1 to 6 onto purchase indexes 0 to 5; any other value buys nothing.
		switch ( product_index ) {
		case 1 : StartCoroutine(KKHomeManager.instance.buyGoldbar (0)); break;
		case 2 : StartCoroutine(KKHomeManager.instance.buyGoldbar (1)); break;
		case 3 : StartCoroutine(KKHomeManager.instance.buyGoldbar (2)); break;
		case 4 : StartCoroutine(KKHomeManager.instance.buyGoldbar (3)); break;
		case 5 : StartCoroutine(KKHomeManager.instance.buyGoldbar (4)); break;
		case 6 : StartCoroutine(KKHomeManager.instance.buyGoldbar (5)); break;
		}
	}
	void onBuyGoldbar01 () {
		StartCoroutine(KKHomeManager.instance.buyGoldbar (0));
	}
	
	void onBuyGoldbar02 () {
		StartCoroutine(KKHomeManager.instance.buyGoldbar (1));
	}
	
	void onBuyGoldbar03 () {
		StartCoroutine(KKHomeManager.instance.buyGoldbar (2));
	}
	
	
	void onBuyGoldbar04 () {
		StartCoroutine(KKHomeManager.instance.buyGoldbar (3));
	}
	
	void onBuyGoldbar05 () {
		StartCoroutine(KKHomeManager.instance.buyGoldbar (4));
	}
	
	
	void onBuyGoldbar06 () {
		StartCoroutine(KKHomeManager.instance.buyGoldbar (5));
	}	
	
	/// <summary>
	/// Takes the zero-based purchase index directly, unlike the product_index switch.
	/// </summary>
	public void onBuyGoldbar (int n) {
		StartCoroutine(KKHomeManager.instance.buyGoldbar (n));
	}
}
