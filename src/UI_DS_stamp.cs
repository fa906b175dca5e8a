using UnityEngine;

public class UI_DS_stamp : MonoBehaviour {
	public UIPanel panelFinish;
	public UILabel timeRemaining;
    public UILabel lblDay;
	public UIPanel panelNextDay;
	public UILabel lblPresent;
	public UISprite spriteThumb;
	public int day;

	private System.TimeSpan ts;
	private System.DateTime nextGiftTime;
	private bool isNextDay;
	/// <summary>
	/// Stamps repeat in cycles of 15 days.
	/// </summary>
	private int stamp_period = 15;
	// Use this for initialization
	void Start () {
		// Converts the 1-based streak to a 0-based position in the cycle, e.g. 16 days gives
		// (16-1)%15 = 0.
		int login_continued = (int.Parse(GameProgressManager.GetInstance().User["login_continued"].ToString())-1) % stamp_period;
		int time = int.Parse(GameProgressManager.GetInstance().User["next_login_continued_time"].ToString());

		// Days up to position+1 are done; with position 0, only day 1 is marked finished.
		bool isdone = day <= login_continued+1;
		panelFinish.gameObject.SetActive(isdone);
		lblDay.text = day.ToString();

		nextGiftTime = OSTimeManager.instance.UTCNow.AddSeconds(time);
		// The next stamp is the day after the last one done, e.g. position 0 makes day 2 the next
		// day; after the cycle's last day it is day 1.
		isNextDay = (day == (login_continued+1) % stamp_period + 1);
		panelNextDay.gameObject.SetActive(isNextDay);

		// day is 1-based, so dailyRewardsPopup needs at least day entries.
		this.spriteThumb.spriteName = GameProgressManager.GetInstance().dailyRewardsPopup[day-1].getString("img");
        this.lblPresent.text = GameProgressManager.GetInstance().dailyRewardsPopup[day - 1].getString("prize");
	}
	
	// Update is called once per frame
	void Update () {
		if(isNextDay)
		{
			ts = nextGiftTime - OSTimeManager.instance.UTCNow;

			if (ts.TotalSeconds > 0)
			{
				// Hours drops whole days, so gaps of 24 hours or more show only the remainder.
				timeRemaining.text = ts.Hours.ToString("00") + ":" + ts.Minutes.ToString("00") + ":" + ts.Seconds.ToString("00");
			}
			else
			{
				timeRemaining.text = "00:00:00";
			}
		}
	}
}
