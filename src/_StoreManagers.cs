/*
 * Runs an upgrade shop for four power-ups: magnet, shield, fire/booster and double coins. Each
 * purchase spends coins from DataManager.data, fills that power-up's bar by 0.17, adds 3 to its
 * duration and moves its price one step up a fixed ladder. All of this state is kept in
 * PlayerPrefs under fixed keys. Awake either loads it or seeds the keys from the current field
 * values, so the buy methods depend on Awake having run. AllUpgrades sets every power-up straight
 * to the state that six purchases would reach.
 */
using UnityEngine;
using UnityEngine.UI;

public class _StoreManagers : MonoBehaviour
{

	[Header ("_____________________________")]
	[Header ("Reference Images for Store")]
	public Image fireBar, MagnetBar, ShieldBar, DoubleCoinsBar;
	public Text speedPowerUpBuyCoinsText, doubleCoinsPowerUpBuyCoinsText, magnetPowerUpBuyCoinsText, shieldPowerUpBuyCoinsText;

	public static _StoreManagers instance;

	public GameObject _Store, _UpgradeStore;
	/// <summary>
	/// These are PlayerPrefs keys for the durations. Renaming any one makes its HasKey test fail,
	/// and Awake then overwrites all four stored durations with the field defaults.
	/// </summary>
	string BoostTimeString = "Booster", MagnetTimeString = "MagnetTime", ShieldTimeString = "Shield", DoubleCoinsDistanceString = "DoubleCoins";
	/// <summary>
	/// Defaults used on first launch. Each purchase adds 3, so six purchases reach 28, the value
	/// AllUpgrades sets.
	/// </summary>
	public float _BoosterTime = 10,_MagnetsTime = 10, _ShieldTime = 10, _DoubleCoinsDistance = 10;

	string validMagnetToBuyString = "ValidCoinsToBuyMagnet";
	string validFireEmojiToBuyString = "ValidcoinsToBuyFire", validShieldToBuyString = "ValidCoinstoButShield", validDoubleCoinDistanceToBuyString = "ValidCoinsToBuyDoubleCoins";
	string SaveMagnetTime = " SMT", SaveFireEmojiTime = "SFET", SaveShieldTime = "SST", SaveDoubleCoinDistance = "SDCD";
	/// <summary>
	/// Current prices. On first launch they come from the inspector values, then they step 700,
	/// 1500, 5000, 10000, 20000, 30000. A value not on this ladder, and 30000 itself, never
	/// changes.
	/// </summary>
	public int validBuyMagnetCoins, validBuyShieldCoins, validBuyFireEmojiCoins, validBuyDoubleCoinsDis;
	/// <summary>
	/// Bar fill fractions from 0 to 1, kept under the Save* keys; they start at 0 when nothing is
	/// stored.
	/// </summary>
	float SMT_Value, SFET_Value, SST_Value, SDCD_value;
	void Awake ()
	{
		instance = this;

		// All four keys must exist for any of them to load; if even one is missing, all four are
		// rewritten from the fields.
		if (PlayerPrefs.HasKey (BoostTimeString) && PlayerPrefs.HasKey (MagnetTimeString) && PlayerPrefs.HasKey (ShieldTimeString) && PlayerPrefs.HasKey (DoubleCoinsDistanceString)) {
			_BoosterTime = PlayerPrefs.GetFloat (BoostTimeString);
			_MagnetsTime = PlayerPrefs.GetFloat (MagnetTimeString);
			_ShieldTime = PlayerPrefs.GetFloat (ShieldTimeString);
			_DoubleCoinsDistance = PlayerPrefs.GetFloat (DoubleCoinsDistanceString);
		} else {
			PlayerPrefs.SetFloat (BoostTimeString, _BoosterTime);
			PlayerPrefs.SetFloat (MagnetTimeString, _MagnetsTime);
			PlayerPrefs.SetFloat (ShieldTimeString, _ShieldTime);
			PlayerPrefs.SetFloat (DoubleCoinsDistanceString, _DoubleCoinsDistance);
		}
		// Only the shield price key is tested, as the marker for all four prices. When it is
		// absent, the inspector prices are saved and the price texts are left as they are.
		if (PlayerPrefs.HasKey (validShieldToBuyString)) {
			validBuyMagnetCoins = PlayerPrefs.GetInt (validMagnetToBuyString);
			magnetPowerUpBuyCoinsText.text = validBuyMagnetCoins.ToString ();
			validBuyFireEmojiCoins = PlayerPrefs.GetInt (validFireEmojiToBuyString);
			speedPowerUpBuyCoinsText.text = validBuyFireEmojiCoins.ToString ();
			validBuyShieldCoins = PlayerPrefs.GetInt (validShieldToBuyString);
			shieldPowerUpBuyCoinsText.text = validBuyShieldCoins.ToString ();
			validBuyDoubleCoinsDis = PlayerPrefs.GetInt (validDoubleCoinDistanceToBuyString);
			doubleCoinsPowerUpBuyCoinsText.text = validBuyDoubleCoinsDis.ToString ();
		} else {
			PlayerPrefs.SetInt (validMagnetToBuyString, validBuyMagnetCoins);
			PlayerPrefs.SetInt (validFireEmojiToBuyString, validBuyFireEmojiCoins);
			PlayerPrefs.SetInt (validShieldToBuyString, validBuyShieldCoins);
			PlayerPrefs.SetInt (validDoubleCoinDistanceToBuyString, validBuyDoubleCoinsDis);
		}
		// Loads the stored fill fractions and restores the bars to them; without all four keys,
		// fills of 0 are saved.
		if (PlayerPrefs.HasKey (SaveMagnetTime) && PlayerPrefs.HasKey (SaveShieldTime) && PlayerPrefs.HasKey (SaveFireEmojiTime) && PlayerPrefs.HasKey (SaveDoubleCoinDistance)) {
			SMT_Value = PlayerPrefs.GetFloat (SaveMagnetTime);
			SST_Value = PlayerPrefs.GetFloat (SaveShieldTime);
			SFET_Value = PlayerPrefs.GetFloat (SaveFireEmojiTime);
			SDCD_value = PlayerPrefs.GetFloat (SaveDoubleCoinDistance);
			MagnetBar.fillAmount = SMT_Value;
			ShieldBar.fillAmount = SST_Value;
			fireBar.fillAmount = SFET_Value;
			DoubleCoinsBar.fillAmount = SDCD_value;
		} else {
			PlayerPrefs.SetFloat (SaveMagnetTime, SMT_Value);
			PlayerPrefs.SetFloat (SaveShieldTime, SST_Value);
			PlayerPrefs.SetFloat (SaveFireEmojiTime, SFET_Value);
			PlayerPrefs.SetFloat (SaveDoubleCoinDistance, SDCD_value);
		}


	}

	/// <summary>
	/// Worked case from fill 0, price 700 and duration 10: six purchases cost
	/// 700+1500+5000+10000+20000+30000 = 67200 coins, bring the fill to about 1.02 and the duration
	/// to 28. Image.fillAmount is clamped to 0..1, so the bar reads exactly 1, and the fill &lt; 1
	/// test then blocks further buys.
	/// </summary>
	public void BuyMagnet ()
	{
		int _totalCoins = DataManager.data.TotalCoins;
		// Coins are tested before the bar. With enough coins but a full bar, the press does
		// nothing and charges nothing.
		if (_totalCoins >= validBuyMagnetCoins) {
			if (MagnetBar.fillAmount < 1) {
				SMT_Value = SMT_Value + 0.17f;
				_totalCoins = _totalCoins - validBuyMagnetCoins;
				MagnetBar.fillAmount = SMT_Value;
				PlayerPrefs.SetFloat (SaveMagnetTime, SMT_Value);
				DataManager.data.TotalCoins = _totalCoins;
				// TotalCoinsUpdate only refreshes the menu text; the stored total was already set
				// on the line above.
				_ScoreManager.Instance.TotalCoinsUpdate (_totalCoins);
				_MagnetsTime = _MagnetsTime + 3;
				PlayerPrefs.SetFloat (MagnetTimeString, _MagnetsTime);
				// Moves the price one step up the ladder; the new price is shown and saved only
				// after this purchase has been charged at the old one.
				if (validBuyMagnetCoins == 700) {
					validBuyMagnetCoins = 1500;
				} else if (validBuyMagnetCoins == 1500) {
					validBuyMagnetCoins = 5000;
				} else if (validBuyMagnetCoins == 5000) {
					validBuyMagnetCoins = 10000;
				} else if (validBuyMagnetCoins == 10000) {
					validBuyMagnetCoins = 20000;
				} else if (validBuyMagnetCoins == 20000) {
					validBuyMagnetCoins = 30000;
				}
				magnetPowerUpBuyCoinsText.text = validBuyMagnetCoins.ToString ();
				PlayerPrefs.SetInt (validMagnetToBuyString, validBuyMagnetCoins);
			}
		} else {
			// With too few coins, a full bar makes the press do nothing. Otherwise _Store is
			// shown, and ShowPopUp hides it again 0.5 s later.
			if (MagnetBar.fillAmount == 1) {
				return;
			}
			_Store.SetActive (true);
			Invoke ("ShowPopUp", 0.5f);
		}
	}

	/// <summary>
	/// Same flow as BuyMagnet, using ShieldBar, validBuyShieldCoins and _ShieldTime.
	/// </summary>
	public void BuyShield ()
	{
		int _totalCoins = DataManager.data.TotalCoins;
		if (_totalCoins >= validBuyShieldCoins) {
			if (ShieldBar.fillAmount < 1) {
				SST_Value = SST_Value + 0.17f;
				_totalCoins = _totalCoins - validBuyShieldCoins;
				DataManager.data.TotalCoins = _totalCoins;
				ShieldBar.fillAmount = SST_Value;
				PlayerPrefs.SetFloat (SaveShieldTime, SST_Value);
				_ScoreManager.Instance.TotalCoinsUpdate (_totalCoins);
				_ShieldTime = _ShieldTime + 3;
				PlayerPrefs.SetFloat (ShieldTimeString, _ShieldTime);
				if (validBuyShieldCoins == 700) {
					validBuyShieldCoins = 1500;
				} else if (validBuyShieldCoins == 1500) {
					validBuyShieldCoins = 5000;
				} else if (validBuyShieldCoins == 5000) {
					validBuyShieldCoins = 10000;
				} else if (validBuyShieldCoins == 10000) {
					validBuyShieldCoins = 20000;
				} else if (validBuyShieldCoins == 20000) {
					validBuyShieldCoins = 30000;
				}
				shieldPowerUpBuyCoinsText.text = validBuyShieldCoins.ToString ();
				PlayerPrefs.SetInt (validShieldToBuyString, validBuyShieldCoins);
			}
		} else {
			if (ShieldBar.fillAmount == 1) {
				return;
			}
			_Store.SetActive (true);
			Invoke ("ShowPopUp", 0.5f);
		}
	}
	/// <summary>
	/// Same flow as BuyMagnet, using fireBar, validBuyFireEmojiCoins and _BoosterTime; its price
	/// appears in speedPowerUpBuyCoinsText.
	/// </summary>
	public void BuyFireEmoji ()
	{
		int _totalCoins = DataManager.data.TotalCoins;
		if (_totalCoins >= validBuyFireEmojiCoins) {
			if (fireBar.fillAmount < 1) {
				SFET_Value = SFET_Value + 0.17f;
				_totalCoins = _totalCoins - validBuyFireEmojiCoins;
				fireBar.fillAmount = SFET_Value;
				PlayerPrefs.SetFloat (SaveFireEmojiTime, SFET_Value);
				DataManager.data.TotalCoins = _totalCoins;
				_ScoreManager.Instance.TotalCoinsUpdate (_totalCoins);
				_BoosterTime = _BoosterTime + 3;
				PlayerPrefs.SetFloat (BoostTimeString, _BoosterTime);
				if (validBuyFireEmojiCoins == 700) {
					validBuyFireEmojiCoins = 1500;
				} else if (validBuyFireEmojiCoins == 1500) {
					validBuyFireEmojiCoins = 5000;
				} else if (validBuyFireEmojiCoins == 5000) {
					validBuyFireEmojiCoins = 10000;
				} else if (validBuyFireEmojiCoins == 10000) {
					validBuyFireEmojiCoins = 20000;
				} else if (validBuyFireEmojiCoins == 20000) {
					validBuyFireEmojiCoins = 30000;
				}
				speedPowerUpBuyCoinsText.text = validBuyFireEmojiCoins.ToString ();
				PlayerPrefs.SetInt (validFireEmojiToBuyString, validBuyFireEmojiCoins);
			}
		} else {
			if (fireBar.fillAmount == 1) {
				return;
			}
			_Store.SetActive (true);
			Invoke ("ShowPopUp", 0.5f);
		}
	}
	/// <summary>
	/// Same flow as BuyMagnet, using DoubleCoinsBar and validBuyDoubleCoinsDis;
	/// _DoubleCoinsDistance rises by 3 per purchase like the durations.
	/// </summary>
	public void BuyDoubleCoins ()
	{
		int _totalCoins = DataManager.data.TotalCoins;
		if (_totalCoins >= validBuyDoubleCoinsDis) {
			if (DoubleCoinsBar.fillAmount < 1) {
				SDCD_value = SDCD_value + 0.17f;
				_totalCoins = _totalCoins - validBuyDoubleCoinsDis;
				DoubleCoinsBar.fillAmount = SDCD_value;
				PlayerPrefs.SetFloat (SaveDoubleCoinDistance, SDCD_value);
				DataManager.data.TotalCoins = _totalCoins;
				_ScoreManager.Instance.TotalCoinsUpdate (_totalCoins);
				_DoubleCoinsDistance = _DoubleCoinsDistance + 3;
				PlayerPrefs.SetFloat (DoubleCoinsDistanceString, _DoubleCoinsDistance);
				if (validBuyDoubleCoinsDis == 700) {
					validBuyDoubleCoinsDis = 1500;
				} else if (validBuyDoubleCoinsDis == 1500) {
					validBuyDoubleCoinsDis = 5000;
				} else if (validBuyDoubleCoinsDis == 5000) {
					validBuyDoubleCoinsDis = 10000;
				} else if (validBuyDoubleCoinsDis == 10000) {
					validBuyDoubleCoinsDis = 20000;
				} else if (validBuyDoubleCoinsDis == 20000) {
					validBuyDoubleCoinsDis = 30000;
				}
				doubleCoinsPowerUpBuyCoinsText.text = validBuyDoubleCoinsDis.ToString ();
				PlayerPrefs.SetInt (validDoubleCoinDistanceToBuyString, validBuyDoubleCoinsDis);
			}
		} else {
			if (DoubleCoinsBar.fillAmount == 1) {
				return;
			}
			_Store.SetActive (true);
			Invoke ("ShowPopUp", 0.5f);
		}
	}
	/// <summary>
	/// Deactivates _Store; each buy method schedules this 0.5 s after showing it.
	/// </summary>
	void ShowPopUp ()
	{
		_Store.SetActive (false);
	}
	/// <summary>
	/// Writes the final state directly, without charging coins: fill 1, duration 28 and price 30000
	/// for all four power-ups, the same values six purchases reach. It also sets RemoveAdds to 1.
	/// </summary>
	public void AllUpgrades ()
	{
		SMT_Value = 1;
		PlayerPrefs.SetFloat (SaveMagnetTime, SMT_Value);
		MagnetBar.fillAmount = 1;

		SFET_Value = 1;
		PlayerPrefs.SetFloat (SaveFireEmojiTime, SFET_Value);
		fireBar.fillAmount = 1;

		SST_Value = 1;
		PlayerPrefs.SetFloat (SaveShieldTime, SST_Value);
		ShieldBar.fillAmount = 1;

		SDCD_value = 1;
		PlayerPrefs.SetFloat (SaveDoubleCoinDistance, SDCD_value);
		DoubleCoinsBar.fillAmount = 1;

		_BoosterTime = 28;
		PlayerPrefs.SetFloat (BoostTimeString, _BoosterTime);
		_MagnetsTime = 28;
		PlayerPrefs.SetFloat (MagnetTimeString, _MagnetsTime);
		_ShieldTime = 28;
		PlayerPrefs.SetFloat (ShieldTimeString, _ShieldTime);
		_DoubleCoinsDistance = 28;
		PlayerPrefs.SetFloat (DoubleCoinsDistanceString, _DoubleCoinsDistance);
		DataManager.data.RemoveAdds = 1;

		validBuyMagnetCoins = 30000;
		magnetPowerUpBuyCoinsText.text = validBuyMagnetCoins.ToString ();
		PlayerPrefs.SetInt (validMagnetToBuyString, validBuyMagnetCoins);
		validBuyShieldCoins = 30000;
		shieldPowerUpBuyCoinsText.text = validBuyShieldCoins.ToString ();
		PlayerPrefs.SetInt (validShieldToBuyString, validBuyShieldCoins);
		validBuyFireEmojiCoins = 30000;
		speedPowerUpBuyCoinsText.text = validBuyFireEmojiCoins.ToString ();
		PlayerPrefs.SetInt (validFireEmojiToBuyString, validBuyFireEmojiCoins);
		validBuyDoubleCoinsDis = 30000;
		doubleCoinsPowerUpBuyCoinsText.text = validBuyDoubleCoinsDis.ToString ();
		PlayerPrefs.SetInt (validDoubleCoinDistanceToBuyString, validBuyDoubleCoinsDis);

		print ("All Power Ups Upgraded");
	}
}
