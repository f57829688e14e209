// Stand-in for PlayerPrefsX, the community script that stores arrays in Unity's PlayerPrefs. Own code,
// only the members the game calls: each array is kept as one delimited string under its key.
using System;
using System.Globalization;
using UnityEngine;

public static class PlayerPrefsX
{
    // Int arrays: "1,2,3". String arrays: the count, then each item URL-escaped, all joined by '|'
    // (the count tells an empty array from one empty string).

    public static bool SetIntArray(string key, int[] values)
    {
        string[] parts = new string[values.Length];
        for (int i = 0; i < values.Length; i++)
            parts[i] = values[i].ToString(CultureInfo.InvariantCulture);
        PlayerPrefs.SetString(key, string.Join(",", parts));
        return true;
    }

    /// <summary>The stored array, or an empty one when the key is missing.</summary>
    public static int[] GetIntArray(string key)
    {
        string s = PlayerPrefs.GetString(key, "");
        if (s.Length == 0)
            return new int[0];
        string[] parts = s.Split(',');
        int[] values = new int[parts.Length];
        for (int i = 0; i < parts.Length; i++)
            values[i] = int.Parse(parts[i], CultureInfo.InvariantCulture);
        return values;
    }

    public static bool SetStringArray(string key, string[] values)
    {
        string[] parts = new string[values.Length + 1];
        parts[0] = values.Length.ToString(CultureInfo.InvariantCulture);
        for (int i = 0; i < values.Length; i++)
            parts[i + 1] = Uri.EscapeDataString(values[i] ?? "");
        PlayerPrefs.SetString(key, string.Join("|", parts));
        return true;
    }

    /// <summary>The stored array, or an empty one when the key is missing.</summary>
    public static string[] GetStringArray(string key)
    {
        string s = PlayerPrefs.GetString(key, "");
        if (s.Length == 0)
            return new string[0];
        string[] parts = s.Split('|');
        string[] values = new string[int.Parse(parts[0], CultureInfo.InvariantCulture)];
        for (int i = 0; i < values.Length; i++)
            values[i] = Uri.UnescapeDataString(parts[i + 1]);
        return values;
    }
}
