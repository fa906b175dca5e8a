/*
 * Wraps one int stored in SecuredPlayerPrefs under DF_KEY. The first read of val loads it, falling
 * back to defaultVal, and later reads return the cached field. Each write updates the field and
 * saves at once. DF_KEY must be set before val is first used.
 */
using UnityEngine;
using System;

/// <summary>
/// 로컬에 저장되는 Int형
/// </summary>
[System.Serializable]
public class BRANELORPersistentInt
{

    [SerializeField]
    private int m_hval;
    private bool restored = false;

    public int defaultVal = 0;
    [SerializeField]
    public string DF_KEY;

    public int val
    {
        get
        {
            if (!restored)
            {
                restore();
                restored = true;
            }
            return m_hval;
        }

        set
        {
            if (DF_KEY.Equals("DF_COMMENTARY_MODE_VAL"))
            {
                m_hval = value;
            }
            m_hval = value; //int value
            SecuredPlayerPrefs.SetInt(DF_KEY, m_hval);
            SecuredPlayerPrefs.Save();
        }
    }

    void restore()
    {
        if (DF_KEY.Equals("DF_COMMENTARY_MODE_VAL"))
        {
            m_hval = SecuredPlayerPrefs.GetInt(DF_KEY, defaultVal); //int value
        }
        m_hval = SecuredPlayerPrefs.GetInt(DF_KEY, defaultVal); 
    }

}
