/*
 * Holds three test placements and the native screen size. Start forces portrait, so the 480 by 800
 * defaults are kept, and OnGUI draws nothing.
 */
using UnityEngine;
using Lanlara.Util;

public class UIMCSTestGUIMenu : MonoBehaviour
{
    float rx, ry;
    float native_width = 480f, native_height = 800;
    bool isPortrait;

    public PlacementBase testPlacement1;
    public PlacementBase testPlacement2;
    public PlacementBase testPlacement3;


    // Use this for initialization
    void Start()
    {
        isPortrait = Screen.orientation == ScreenOrientation.Portrait;
        // Overrides the orientation that was just read.
        isPortrait = true;
        if (isPortrait == false)
        {
            native_width = 800f;
            native_height = 480;
        }
    }

    void OnGUI()
    {
    }
}
