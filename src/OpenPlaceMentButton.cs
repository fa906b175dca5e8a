/*
 * On Awake, points this object's UIButtonMessage at its own onRequestOpenPlacement, which shows
 * the ad placement named by placement_id.
 */
using UnityEngine;
using Lanlara.Util;
using DorroRix;

public class OpenPlaceMentButton : MonoBehaviour
{
    public string placement_id;

    void Awake()
    {
        GetComponent<UIButtonMessage>().functionName = "onRequestOpenPlacement";
        GetComponent<UIButtonMessage>().target = gameObject;

    }

    void onRequestOpenPlacement()
    {
        BRANELORAdsPlacementManager.instance.show(placement_id, false);
    }
}
