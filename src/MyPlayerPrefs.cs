using UnityEngine;

public class MyPlayerPrefs
{
    /// <summary>
    /// Keeps the whole array under one key, as comma-separated numbers.
    /// </summary>
    public static void SaveIntArray(string key, int[] values)
    {
        PlayerPrefs.SetString(key, string.Join(",", values));
    }
}
