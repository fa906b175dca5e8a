/*
 * Lists head and body prefab pairs, but both getters return null whatever the arguments.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace Lanlara.AnimalGaga
{
    public class SpawnManager : SingletonMonoBehaviour<SpawnManager>
    {
        public List<AnimalPrefabInfo> animalPrefabInfos;

        public GameObject getHead(string prefabPath, int heighIndex)
        {
            return null;
        }

        public GameObject getBody(string prefabPath, int heighIndex)
        {
            return null;
        }
    }


    [Serializable]
    public class AnimalPrefabInfo
    {
        public PoolableObject head;
        public PoolableObject body;
    }
}
