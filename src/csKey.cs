/*
 * Stores a count of seconds for each video reward type in PlayerPrefs, under "VideoTime_" plus the
 * enum name, and saves to disk on every write. A type that was never written reads as 0.
 */
using UnityEngine;

/// <summary>
/// Seconds counted towards each free video reward, kept in PlayerPrefs.
/// </summary>
public static class csKey
{
    public enum VIDETIMELIST
    {
        FreeMoney,
        StoreAd,
    }

    static string GetKey(VIDETIMELIST _type)
    {
        return "VideoTime_" + _type.ToString();
    }

    public static int GetVideoTime(VIDETIMELIST _type)
    {
        return PlayerPrefs.GetInt(GetKey(_type));
    }

    public static void SetVideoTime(VIDETIMELIST _type, int _s)
    {
        PlayerPrefs.SetInt(GetKey(_type), _s);
        PlayerPrefs.Save();
    }

    public static void ZeroVideoTime(VIDETIMELIST _type)
    {
        SetVideoTime(_type, 0);
    }
}
