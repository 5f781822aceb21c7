/*
 * Each helper deletes the key if it is present, writes the new value and saves at once, so the
 * value reaches disk immediately.
 */
using UnityEngine;

public static class  _setDataToDefault
{
    public static void SetDefaultFloatData(string _key, float _value)
    {
        if (PlayerPrefs.HasKey(_key))
        {
            PlayerPrefs.DeleteKey(_key);
        }
        PlayerPrefs.SetFloat(_key,_value);
        PlayerPrefs.Save();
    }

    public static void SetDefaultIntData(string _key, int _value)
    {
        if (PlayerPrefs.HasKey(_key))
        {
            PlayerPrefs.DeleteKey(_key);
        }
        PlayerPrefs.SetInt(_key, _value);
        PlayerPrefs.Save();
    }
    public static void SetDefaultBoolData(string _key, bool _value)
    {
        if (PlayerPrefs.HasKey(_key))
        {
            PlayerPrefs.DeleteKey(_key);
        }

        // Bools are stored as int 1 for true and 0 for false, so they read back through GetInt.
        PlayerPrefs.SetInt(_key, _value ?1:0);
        PlayerPrefs.Save();
    }

    public static void SetDefaultStringData(string _key, string _value)
    {
        if (PlayerPrefs.HasKey(_key))
        {
            PlayerPrefs.DeleteKey(_key);
        }
        PlayerPrefs.SetString(_key, _value);
        PlayerPrefs.Save();
    }
}
