/*
 * Exposes the saved run totals as int properties on the shared instance in data. The class keeps
 * no fields of its own, so any instance reads and writes the same stored values. A value set
 * through a setter is what the next read returns anywhere.
 */
using UnityEngine;

/// <summary>
/// The game's saved totals, read as DataManager.data. Like _DataManager, every property reads or
/// writes PlayerPrefs directly, and missing keys read as 0.
/// </summary>
public class DataManager
{
    /// <summary>
    /// This single static instance is created with the class. Since all state lives in PlayerPrefs,
    /// replacing it changes nothing stored.
    /// </summary>
    public static DataManager data = new DataManager();

    const string TOTALCOINS_PREFS = "TotalCoins";
    const string BESTSCORE_PREFS = "BestScore";
    const string REDDIAMONDS_PREFS = "RedDiamonds";
    const string LIFETIMECOINS_PREFS = "LifeTimeCoins";
    const string TOTALDISTANCE_PREFS = "TotalDistance";
    const string GAMESPLAYED_PREFS = "GamesPlayed";
    const string BESTDISTANCE_PREFS = "BestDistance";
    const string HIGHESTCOINS_PREFS = "HighestCoins";
    const string FIRSTTIMEPLAY_PREFS = "FirstTimePlay";
    /// <summary>
    /// This reuses _GameManager's key, so RemoveAdds and code reading _GameManager._RemoveAdPrefs
    /// see the same stored value.
    /// </summary>
    const string REMOVEADDS_PREFS = _GameManager._RemoveAdPrefs;

    /// <summary>
    /// A read-modify-write such as TotalCoins += 50 reads the key, say 120, then stores 170.
    /// Setters store any int as given, negatives included.
    /// </summary>
    public int TotalCoins
    {
        get
        {
            return PlayerPrefs.GetInt(TOTALCOINS_PREFS, 0);
        }
        set
        {
            PlayerPrefs.SetInt(TOTALCOINS_PREFS, value);
        }
    }

    public int BestScore
    {
        get
        {
            return PlayerPrefs.GetInt(BESTSCORE_PREFS, 0);
        }
        set
        {
            PlayerPrefs.SetInt(BESTSCORE_PREFS, value);
        }
    }

    public int RedDiamonds
    {
        get
        {
            return PlayerPrefs.GetInt(REDDIAMONDS_PREFS, 0);
        }
        set
        {
            PlayerPrefs.SetInt(REDDIAMONDS_PREFS, value);
        }
    }

    public int LifeTimeCoins
    {
        get
        {
            return PlayerPrefs.GetInt(LIFETIMECOINS_PREFS, 0);
        }
        set
        {
            PlayerPrefs.SetInt(LIFETIMECOINS_PREFS, value);
        }
    }

    public int TotalDistance
    {
        get
        {
            return PlayerPrefs.GetInt(TOTALDISTANCE_PREFS, 0);
        }
        set
        {
            PlayerPrefs.SetInt(TOTALDISTANCE_PREFS, value);
        }
    }

    public int GamesPlayed
    {
        get
        {
            return PlayerPrefs.GetInt(GAMESPLAYED_PREFS, 0);
        }
        set
        {
            PlayerPrefs.SetInt(GAMESPLAYED_PREFS, value);
        }
    }

    public int BestDistance
    {
        get
        {
            return PlayerPrefs.GetInt(BESTDISTANCE_PREFS, 0);
        }
        set
        {
            PlayerPrefs.SetInt(BESTDISTANCE_PREFS, value);
        }
    }

    public int HighestCoins
    {
        get
        {
            return PlayerPrefs.GetInt(HIGHESTCOINS_PREFS, 0);
        }
        set
        {
            PlayerPrefs.SetInt(HIGHESTCOINS_PREFS, value);
        }
    }

    public int FirstTimePlay
    {
        get
        {
            return PlayerPrefs.GetInt(FIRSTTIMEPLAY_PREFS, 0);
        }
        set
        {
            PlayerPrefs.SetInt(FIRSTTIMEPLAY_PREFS, value);
        }
    }

    public int RemoveAdds
    {
        get
        {
            return PlayerPrefs.GetInt(REMOVEADDS_PREFS, 0);
        }
        set
        {
            PlayerPrefs.SetInt(REMOVEADDS_PREFS, value);
        }
    }
}
