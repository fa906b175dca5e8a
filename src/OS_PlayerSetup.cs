/*
 * Exposes two persisted int settings as booleans, where 1 is true and anything else is false.
 * Every set raises OnPlayerSetupChanged, even when the value does not change.
 */
using UnityEngine;
using System;
using DorroRix;

public class OS_PlayerSetup : MonoSingletonBase<OS_PlayerSetup>
{
    public static event Action OnPlayerSetupChanged;

    public BRANELORPersistentInt autoRecord;
    public BRANELORPersistentInt shadow;

    public bool AutoRecord
    {
        set
        {
            autoRecord.val = value ? 1 : 0;
            if (OnPlayerSetupChanged != null)
                OnPlayerSetupChanged();
        }
        get
        {
            return autoRecord.val == 1;
        }
    }

    public bool Shadow
    {
        set
        {
            shadow.val = value ? 1 : 0;
            if (OnPlayerSetupChanged != null)
                OnPlayerSetupChanged();
        }
        get
        {
            return shadow.val == 1;
        }
    }
}
