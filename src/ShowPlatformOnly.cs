/*
 * Only the exact value "ios" deactivates this GameObject in Start; "android" and any other value
 * leave it active.
 */
using UnityEngine;

public class ShowPlatformOnly : MonoBehaviour {

    public string activePlatform;

    // Use this for initialization
    void Start()
    {
        if (activePlatform == "ios")
        {
            gameObject.SetActive(false);
        }
        else if (activePlatform == "android")
        {

        }
    }

}
