/*
 * Awake sets the SecuredPlayerPrefs secret key from the loaded config; this must happen before any
 * secured value is read or written.
 */
using UnityEngine;

/// <summary>
/// SecuredPlayerPrefs정보를 초기화하는 기능
/// </summary>
public class BRANELORSecuredPrefInit : DorroRix.MonoSingletonBase<BRANELORSecuredPrefInit>
{
    void Awake()
    {
        print("SecuredPlayerPrefs init");
        SecuredPlayerPrefs.SetSecretKey(DorroRixSettings.config.sig_key);
    }
}
