using UnityEngine;

public class Intro : MonoBehaviour
{
    float time;

    // Use this for initialization
    void Start()
    {
        PlayerPrefs.SetInt("Login", 1);
        time = 0.0f;
    }

    // Update is called once per frame
    void Update()
    {
        // Summing frame deltas switches to scene index 1 once three seconds pass.
        time += Time.deltaTime;
        if (time >= 3.0f)
        {
            Application.LoadLevel(1);
        }
    }
}
