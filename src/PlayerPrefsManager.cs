/*
 * Static wrapper over Unity PlayerPrefs that stores string values and flushes them to disk after
 * every write.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerPrefsManager  {

	public static  void Save( string key,string value)
    {
        // Any existing value is deleted first; the new string is then written, and
        // PlayerPrefs.Save flushes it immediately.
        if (PlayerPrefs.HasKey(key))
        {
            PlayerPrefs.DeleteKey(key);
        }
        PlayerPrefs.SetString(key, value);
        PlayerPrefs.Save();
    }
    public static void Save(Dictionary<string, string> dic)
    {
        // A null or empty dictionary is ignored; otherwise each pair is saved, with one flush per
        // key.
        if (dic == null || dic.Count <= 0)
            return;

        foreach (string key in dic.Keys)
        {
            Save(key, dic[key]);
        }
        
    }
    public static string Get(string key)
    {
        // Returns null, not an empty string, when the key is absent.
        if (PlayerPrefs.HasKey(key))
        {
            return PlayerPrefs.GetString(key);
        }

        return null;
    }
    public static void Delete(string key)
    {
        if (PlayerPrefs.HasKey(key))
        {
            PlayerPrefs.DeleteKey(key);
        }
            
    }
}
