/*
 * Holds 0–100 volume settings for the Music, SFX and Voice categories and applies them to
 * AudioController as 0–1 values. Turning a category off sets it to 0 without touching the stored
 * setting, so turning it on restores the setting. Both groups are switched on at Start.
 */
using UnityEngine;

public class BRANELOR_AudioConfig : MonoBehaviour
{
    public static BRANELOR_AudioConfig instance = null;

    public float Music_Volume = 100;
    public float SFX_Volume = 100;
    public float Voice_Volume = 100;

    void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start()
    {
        TurnOnBGM();
        TurnOnSFX();
    }
    
    public void TurnOffBGM()
    {
        AudioController.SetCategoryVolume("Music", 0f);
    }

    public void TurnOffSFX()
    {
        // SFX and Voice are always switched together, both here and in TurnOnSFX.
        AudioController.SetCategoryVolume("SFX", 0f);
        AudioController.SetCategoryVolume("Voice", 0f);
    }

    public void TurnOnBGM()
    {
        // The setting is divided by 100; for example, Music_Volume 50 gives a category volume of
        // 0.5.
        AudioController.SetCategoryVolume("Music", Music_Volume/100f);
    }

    public void TurnOnSFX()
    {
        AudioController.SetCategoryVolume("SFX", SFX_Volume/100f);
        AudioController.SetCategoryVolume("Voice", Voice_Volume/100f);
    }

    void restorePref()
    {
        
    }
}
