using UnityEngine;
using System;

/// <summary>
/// 실행시 날짜를 영속적으로 기록합니다.
/// PlayerPref는 용량이 차면 처음부터 지우기 때문에 영속기록하려면 EPlayerPrefs를 사용해야합니다.
/// 지정된 초기화날짜가 지나므로 서 초기값을 설정하는 기능에 사용됩니다.
/// </summary>
[System.Serializable]
public class BRANELORDailyPersistentInt 
{

	/// <summary>
	/// Daily counter: the value is kept in EPlayerPrefs and the date it was written in PlayerPrefs
	/// under DF_KEY + "_DATE".
	/// </summary>
	[SerializeField]
	private int m_hval;
	private bool restored = false;
	
	[SerializeField]
	private string DF_KEY;

	public int val{
		get{
			// Restored once on first read; after that the in-memory value is used, even if the day
			// changes while the game is running.
			if(!restored)
			{
				restore();
				restored = true;
			}
			return m_hval;
		}
		
		set{
            
            m_hval = value;
			EPlayerPrefs.SetInt(DF_KEY, m_hval);
            // Every write stamps today's date, so the value is valid for the rest of that day.
            PlayerPrefs.SetString(DF_KEY+"_DATE", BRANELORSysUtil.todayStr());
			PlayerPrefs.Save();
            EPlayerPrefs.Save();
        }
	}
	
	void restore()
	{
        // On a new day the stored value is ignored and reads 0, so for example a count of 1 saved
        // yesterday reads back as 0.
        if (PlayerPrefs.GetString(DF_KEY + "_DATE") .Equals(BRANELORSysUtil.todayStr()))
        {
            m_hval = EPlayerPrefs.GetInt(DF_KEY, 0);
        }
        else
        {
            m_hval = 0;
        }


    }
	
	
}
