/*
 * Wraps PlayerPrefs as typed properties for level progress, the rate-us flag, multipliers, booster
 * flags, coins and per-bonus shown flags, reached through the static Instance set in Awake. Each
 * getter reads its key with a default of 0, so a key that was never written reads as 0 or false.
 * Only CurrentLevelNo, LevelsUnlocked and RateUs call PlayerPrefs.Save after writing. The other
 * setters leave the value in PlayerPrefs until Unity next saves it. Booleans are stored as 1 or 0.
 */
using UnityEngine;

public class _DataManager : MonoBehaviour {

    /// <summary>
    /// Assigned in every Awake, so if several instances exist the last one to wake wins. It stays
    /// null until some instance has woken.
    /// </summary>
    public static _DataManager Instance;
    const string ENEMYDAMAGE_MULTIPLIER_PREFS = "EnemyDamage_Multiplier";
    const string SPEED_MULTIPLIER_PREFS = "Speed_Multiplier";
    const string HEALTH_MULTIPLIER_PREFS = "Health_Multiplier";
    const string USE_TIMERBOOSTER_PREFS = "Timer_Booster";
    const string USE_SHIELDBOOSTER_PREFS = "Shield_Booster";
    const string COINS_PREFS = "TotalCoins";
    /// <summary>
    /// Prefix joined with a bonus id to give each bonus its own key, for example id 3 gives
    /// BONUS_3.
    /// </summary>
    const string BONUS = "BONUS_";
    const string _totalBonusPrefs = "Total_Bonus_Given";

    private string _currentLevelNoPrefKey = "CurrentLevelNo";
	private string _levelsUnlockedPrefKey = "LevelsUnlocked";
    private string _rateUsPrefsKey = "Rate Us";
    
    void Awake()
    {
        Instance = this;
    }

	public int CurrentLevelNo // This is the index of the level which player is playing currently
	{
		get
		{
			
			return PlayerPrefs.GetInt ( _currentLevelNoPrefKey, 0);
		}
		set
		{
			PlayerPrefs.SetInt ( _currentLevelNoPrefKey, value);
			PlayerPrefs.Save();
		}
	}

	public int LevelsUnlocked // This is the index of the maximum level unlocked till now
	{
		get
		{
			return PlayerPrefs.GetInt ( _levelsUnlockedPrefKey, 0);
		}
		set
		{
			// This setter only ever raises the stored value: writing 4 when 6 is stored leaves 6,
			// and writing 7 stores 7 and saves.
			if( value > LevelsUnlocked )
			{
				PlayerPrefs.SetInt ( _levelsUnlockedPrefKey, value);
				PlayerPrefs.Save();
			}
		}
	}
    public int RateUs
    {
        get
        {

            return PlayerPrefs.GetInt( _rateUsPrefsKey, 0);
        }
        set
        {
            PlayerPrefs.SetInt(_rateUsPrefsKey, value);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Stored as a whole number, and 0 until first written.
    /// </summary>
    public int EnemyDamage_Multiplier
    {
        get
        {
            return PlayerPrefs.GetInt(ENEMYDAMAGE_MULTIPLIER_PREFS, 0);
        }
        set
        {
            PlayerPrefs.SetInt(ENEMYDAMAGE_MULTIPLIER_PREFS, value);
        }
    }
    public int Speed_Multiplier
    {
        get
        {
            return PlayerPrefs.GetInt(SPEED_MULTIPLIER_PREFS, 0);
        }
        set
        {
            PlayerPrefs.SetInt(SPEED_MULTIPLIER_PREFS, value);
        }
    }
    public int Health_Multiplier
    {
        get
        {
            return PlayerPrefs.GetInt(HEALTH_MULTIPLIER_PREFS, 0);
        }
        set
        {
            PlayerPrefs.SetInt(HEALTH_MULTIPLIER_PREFS, value);
        }
    }

    public bool UseTimeBooster
    {
        get
        {
            // Any nonzero stored value reads as true, not only the 1 that the setter writes.
            if (PlayerPrefs.GetInt(USE_TIMERBOOSTER_PREFS, 0) == 0)
                return false;
            else
                return true;
        }
        set
        {
            if (value)
                PlayerPrefs.SetInt(USE_TIMERBOOSTER_PREFS, 1);
            else
                PlayerPrefs.SetInt(USE_TIMERBOOSTER_PREFS, 0);

        }
    }

    public bool UseShieldBooster
    {
        get
        {
            if (PlayerPrefs.GetInt(USE_SHIELDBOOSTER_PREFS, 0) == 0)
                return false;
            else
                return true;
        }
        set
        {
            if (value)
                PlayerPrefs.SetInt(USE_SHIELDBOOSTER_PREFS, 1);
            else
                PlayerPrefs.SetInt(USE_SHIELDBOOSTER_PREFS, 0);

        }
    }

    public int Coins
    {
        get
        {
            return PlayerPrefs.GetInt(COINS_PREFS, 0);
        }
        set
        {
            PlayerPrefs.SetInt(COINS_PREFS, value);
        }
    }
    /// <summary>
    /// Writes 1 under this bonus id's key; no method here sets it back to 0.
    /// </summary>
    public void SET_BONUS_SHOWN(int _bonusId)
    {
        PlayerPrefs.SetInt(BONUS + _bonusId, 1);
    }

    public bool IS_BONUS_SHOWN(int _bonusId)
    {
        // Unwritten ids read as 0 and so count as not shown.
        if (PlayerPrefs.GetInt(BONUS + _bonusId, 0) == 0)
            return false;
        else
            return true;
    }

    public int Total_Bonus_Given
    {
        get
        {
            return PlayerPrefs.GetInt(_totalBonusPrefs, 0);
        }
        set
        {
            PlayerPrefs.SetInt(_totalBonusPrefs, value);
        }
    }

}
