/*
 * Holds the character table set in the editor, and getDB looks a row up by chr_id. List.Find
 * returns null when no row matches.
 */
using UnityEngine;
using Lanlara.AnimalGaga;
using System.Collections.Generic;
using System;

namespace Lanlara.AnimalGaga
{
    public class PlayerCharacterManager : DorroRix.MonoSingletonBase<PlayerCharacterManager> {

        public List<PlayerCharacterDB> dbs;
        void Start () {	
	
        }

        void Update () {
	
        }

        public PlayerCharacterDB getDB(string chr_id)
        {
            return dbs.Find(db => db.chr_id.Equals(chr_id));
        }
    }

    [Serializable]
    public class PlayerCharacterDB
    {
        public string chr_id;
        public string key_name;
        public float drop_rate;
        public string prefab_path;
        public string effective_client_ver;
        public int rareness;
    }
}
