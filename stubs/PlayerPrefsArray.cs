// Stand-in for PlayerPrefsArray, a common outside helper that cannot be had here: a bool array is
// stored through PlayerPrefs as one string of 0s and 1s.
using UnityEngine;

public static class PlayerPrefsArray
{
    public static bool[] GetBoolArray(string key)
    {
        string saved = PlayerPrefs.GetString(key);
        var value = new bool[saved.Length];
        for (int i = 0; i < saved.Length; i++)
        {
            value[i] = saved[i] == '1';
        }
        return value;
    }

    public static void SetBoolArray(string key, bool[] value)
    {
        var saved = new char[value.Length];
        for (int i = 0; i < value.Length; i++)
        {
            saved[i] = value[i] ? '1' : '0';
        }
        PlayerPrefs.SetString(key, new string(saved));
    }
}
