/*
 * Loads every sprite of a Resources sprite sheet and finds sprites by name. getSpriteCollection
 * caches one shared instance per sheet path in a static dictionary.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SpriteCollection
{
    private Sprite[] sprites;
    private string[] names;

    static Dictionary<string, SpriteCollection> dic;

    public SpriteCollection(string spritesheet)
    {
        sprites = Resources.LoadAll<Sprite>(spritesheet);
        names = new string[sprites.Length];

        for (int i = 0; i < names.Length; i++)
        {
            names[i] = sprites[i].name;
            Debug.Log(i + " names:" + names[i]);
        }

    }

    public Sprite GetSprite(string name)
    {
        Debug.Log("GetSprite:" + name);
        // With duplicate names the first match wins. An unknown name logs an error and falls back
        // to the first sprite; for an empty sheet, sprites[0] throws IndexOutOfRangeException.
        var index = Array.IndexOf(names, name);
        if (index < 0)
        {
            Debug.LogError("not found name:" + name);
            return sprites[0];
        }

        return sprites[Array.IndexOf(names, name)];
    }


    public static SpriteCollection getSpriteCollection(string spriteSheet)
    {
        if (dic == null)
        {
            dic = new Dictionary<string, SpriteCollection>();
        }

        if (dic.ContainsKey(spriteSheet))
        {
            return dic[spriteSheet];
        }
        else
        {
            var coll = new SpriteCollection(spriteSheet);
            dic.Add(spriteSheet, coll);
            return coll;
        }
    }
}
