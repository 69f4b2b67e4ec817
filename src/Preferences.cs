using UnityEngine;

/// <summary>
/// Saved settings, kept in PlayerPrefs. Level is the highest unlocked level, 1 at first; RateUs
/// counts main menu visits.
/// </summary>
public class Preferences
{
    public static Preferences Instance = new Preferences();

    public int Level
    {
        get { return PlayerPrefs.GetInt("Level", 1); }
        set { PlayerPrefs.SetInt("Level", value); }
    }

    public int RemoveAds
    {
        get { return PlayerPrefs.GetInt("RemoveAds", 0); }
        set { PlayerPrefs.SetInt("RemoveAds", value); }
    }

    public int RateUs
    {
        get { return PlayerPrefs.GetInt("RateUs", 0); }
        set { PlayerPrefs.SetInt("RateUs", value); }
    }

    public int isRate
    {
        get { return PlayerPrefs.GetInt("isRate", 0); }
        set { PlayerPrefs.SetInt("isRate", value); }
    }
}
