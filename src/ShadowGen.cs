/*
 * Holds a shadow prefab, a scale and an instance slot; Start and showShadow do nothing.
 */
using UnityEngine;

public class ShadowGen : MonoBehaviour
{
    public GameObject ShadowPrefab;
    public float shadowScale;

    GameObject shadow;

    void Start()
    {
    }

    public void showShadow(bool show)
    {
    }

}
