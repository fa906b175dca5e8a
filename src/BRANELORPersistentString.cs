/*
 * Uses the same lazy-load and write-through pattern for a string in SecuredPlayerPrefs. The first
 * get reads DF_KEY or falls back to defaultVal, and every set stores and saves immediately.
 */
using UnityEngine;

/// <summary>
/// 로컬에 저장되는 String형
/// </summary>
[System.Serializable]
public class BRANELORPersistentString 
{
	
	
	[SerializeField]
	private string m_hval;
	private bool restored = false;
	
	[SerializeField]
	public string DF_KEY;

	public string defaultVal = string.Empty;
	
	public string val{
		get{
			if(!restored)
			{
				restore();
				restored = true;
			}
			return m_hval;
		}
		
		set{
			m_hval = value;
            SecuredPlayerPrefs.SetString(DF_KEY, m_hval);
			SecuredPlayerPrefs.Save();
		}
	}
	
	void restore()
	{
        m_hval = SecuredPlayerPrefs.GetString(DF_KEY, defaultVal);
    }


}
