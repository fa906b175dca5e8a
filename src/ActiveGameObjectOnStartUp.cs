/*
 * Awake switches on each GameObject in the inspector list, whatever active state each was saved
 * with.
 */
using UnityEngine;
using System.Collections.Generic;

public class ActiveGameObjectOnStartUp : MonoBehaviour
{
    public List<GameObject> gameObjects;
    // Use this for initialization
    void Awake()
    {
        foreach(var go in gameObjects)
        {
            go.SetActive(true);
        }
    }
}
