/*
 * Loads a language file from Resources/Languages, whose lines alternate key and value, into a
 * static table shared by every instance. Awake picks the language: the device locale, or the
 * editor setting when forceEditorLocale is on. Anything other than ko-KR falls back to en-US.
 * GetText loads a language on first use if needed, turns <br> into newlines, and returns the key
 * itself when no text is found.
 */
using System;
using UnityEngine;
using DorroRix;

/// <summary>
/// Tab delimited TDL based localization manager.
/// </summary>

public class TextManager : MonoSingletonBase<TextManager>
{
    public LANG editorLanguage;
    public bool forceEditorLocale;

    static System.Collections.Hashtable textTable = null;

    public enum LANG
    {
        en_US,
        ko_KR
    }

    public string systemLang;

    public string getEditorLocale()
    {
        // en_US becomes en-US, matching the locale strings and file names.
        return editorLanguage.ToString().Replace("_", "-");
    }

    public override void Awake()
    {
        base.Awake();
        loadLanguage();
    }

    public void loadLanguage()
    {
        systemLang = BRANELORSysUtil.getLocale();
        if (forceEditorLocale)
            systemLang = getEditorLocale();

        if (systemLang == "ko-KR")
        {
            systemLang = systemLang;
        }
        else
        {
            systemLang = "en-US";
        }

        print("TextManager Init:" + systemLang);
        LoadLanguage(systemLang);
        TextManager.instance.systemLang = systemLang;

        print("TextManager systemLang:" + TextManager.instance.systemLang);
    }


    public static bool LoadLanguage(string filename)
    {
        print("Loading Language:" + filename);
        string path = "Languages/" + filename;
        TextAsset tmpText = (TextAsset)Resources.Load(path, typeof(TextAsset));
        // A missing file returns false here, before the table is touched, so the old texts stay.
        if (tmpText == null)
        {
            Debug.Log(path + " file not found.");
            return false;
        }

        if (textTable == null) textTable = new System.Collections.Hashtable();
        // Clearing first means a language switch keeps no keys from the previous language.
        textTable.Clear();
        System.IO.StringReader reader = new System.IO.StringReader(tmpText.text);
        // Reads two lines per entry, key then value, both trimmed. Reading stops at the first
        // missing line, so a key left alone on the last line is dropped.
        while (true)
        {
            string key = reader.ReadLine();
            string val = reader.ReadLine();

            if (key != null && val != null)
            {
                key = key.Trim();
                val = val.Trim();
                if (AppConfig.isSandBox)
                    Debug.Log("*key:" + key + "    *val:" + val);
                // A duplicate key keeps its last value.
                textTable[key] = val;
            }
            else
            {
                break;
            }
        }

        reader.Close();
        return true;
    }


    public static string GetText(string key)
    {
        if (textTable == null)
            TextManager.instance.loadLanguage();

        key = key.Trim();
        if (textTable[key] != null)
            return ((string)textTable[key]).Replace("<br>", "\n");


        return key;
    }
}
