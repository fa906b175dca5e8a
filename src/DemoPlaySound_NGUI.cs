/*
 * Plays button clips as one-shot sounds on the AudioListener's game object, reusing an idle
 * AudioSource there or adding one while fewer than two exist. PlaySoundButton1 and
 * PlaySoundButton2 pass their assigned clip to this shared helper.
 */
using UnityEngine;

public class DemoPlaySound_NGUI : MonoBehaviour
{
    public AudioClip m_Audio_Button1;
    public AudioClip m_Audio_Button2;

	// Use this for initialization
	void Start ()
    {
    }
	
	// Update is called once per frame
    void Update ()
    {
    }

    void PlaySoundOneShot(AudioClip pAudioClip)
    {
        // If the scene has no AudioListener, nothing plays.
        AudioListener tAudioListener = FindObjectOfType<AudioListener>();
        if (tAudioListener != null)
        {
            bool tIsPlayed = false;
            AudioSource[] tAudioSources = tAudioListener.gameObject.GetComponents<AudioSource>();
            if (tAudioSources.Length > 0)
            {
                for (int i = 0; i < tAudioSources.Length; i++)
			    {
                    // The first source whose isPlaying is false gets the clip, and the loop stops
                    // there.
                    if(tAudioSources[i].isPlaying == false)
                    {
                        tIsPlayed = true;
                        tAudioSources[i].PlayOneShot(pAudioClip);
                        break;
                    }
			    }
            }
            // Caps the object at two sources: with one busy source a second is added, but with two
            // busy sources the clip is dropped.
            if(tIsPlayed == false && tAudioSources.Length < 2)
            {
                AudioSource tAudioSource = tAudioListener.gameObject.AddComponent<AudioSource>();
                tAudioSource.rolloffMode = AudioRolloffMode.Linear;
                tAudioSource.playOnAwake = false;
                tAudioSource.PlayOneShot(pAudioClip);
            }
        }
    }

    public void PlaySoundButton1()
    {
        PlaySoundOneShot(m_Audio_Button1);
    }

    public void PlaySoundButton2()
    {
        PlaySoundOneShot(m_Audio_Button2);
    }

}
