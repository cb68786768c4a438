using UnityEngine;

/// <summary>
/// Int values kept on the device in PlayerPrefs, so they last across runs.
/// </summary>
public static class LocalCacheHelper
{
    public static void AddCache(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
    }

    /// <summary>
    /// 0 when the key was never cached.
    /// </summary>
    public static int GetCacheToInt(string key)
    {
        return PlayerPrefs.GetInt(key);
    }
}
