/*
 * Tracks one run's distance, coins and score on a repeating timer, shows them on the HUD and
 * game-over texts, and saves totals and bests into DataManager.data when the run ends. Start loads
 * the stored totals and starts the Score_Update tick. Coins_Update and UpdateRedDiamonds are
 * called from outside during the run. GameOver stops the tick and writes everything back, and
 * ResetScore zeroes the run and restarts the tick. Other scripts reach it through the static
 * Instance set in Awake, and milestone crossings are reported to ObjectiveManager.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class _ScoreManager : MonoBehaviour
{

	public Text ScoreTextHud, CoinsTextHud, mainMenuTextCoins, mainMenuHighScoreText, DistanceTextHud, gameOverCountDownText,
	total_Coins_Text_MainMenu, scoreText_GO, Distancetext_GO, Coins_Text_GO, gameOver_CountDownPanel_Coins_Text;
	/// <summary>
	/// _Multiplier appears twice in the score formula, so each metre is worth _Multiplier squared
	/// points (4 with the default 2) and each coin is worth 100 times _Multiplier (200).
	/// </summary>
	public int _DistanceCovered, _MaxScore, _TotalDistanceCovered, _Coins, _TotalCoins, RedDiamonds, _Score,
	_Multiplier = 2;
	/// <summary>
	/// Limits the new-best banner to one showing per run: SetActiveFalse clears this flag and
	/// ResetScore sets it again.
	/// </summary>
	bool showMaxScorePopUp = true;
	public Transform _InPanel, _OutPanel;
	public Text DistancePopUp;
	public static _ScoreManager Instance;

	[Header ("Stats Variabls")]
	[Header ("_____________________________")]
	// stats vars
	public Text Total_Coins;
	public Text Total_GamesPlayed;
	public Text TotalDistanceCovered;
	public Text HighestScoreText;
	public Text BestDistanceText;
	public Text highestCoinsText;
	/// <summary>
	/// Lifetime and best values are cached here by GetStats, raised during the run, and written
	/// back by SetStats.
	/// </summary>
	int LifeTimeCoins, LifeTimeGamesPlayed, LifeTimeDistance, BestDistance, BestCoins;
	public Text BestScoreText;
	public Text HighScoreGO;

	void Awake ()
	{
		// for static conditioning..it is basically like _ScoreManager._Instance.metohd/variable
		Instance = this;
	}

	void Start ()
	{
		_TotalCoins = DataManager.data.TotalCoins;
		_MaxScore = DataManager.data.BestScore;
		RedDiamonds = DataManager.data.RedDiamonds;
		total_Coins_Text_MainMenu.text = _TotalCoins.ToString ();
		// The first tick comes 0.1 s after Start, then one every 0.15 s; each tick adds one to
		// distance, so distance is a tick count of about 6.7 per second.
		InvokeRepeating ("Score_Update", 0.1f, 0.15f);
		BestScoreText.gameObject.SetActive (false);
		GetStats ();
	}



	public void CoinsShow ()
	{
		// Reads straight from stored data rather than from the current run's fields.
		LifeTimeCoins = DataManager.data.LifeTimeCoins;
		mainMenuTextCoins.text = DataManager.data.TotalCoins.ToString ();
		total_Coins_Text_MainMenu.text = DataManager.data.TotalCoins.ToString ();
		mainMenuHighScoreText.text = DataManager.data.BestScore.ToString ();
	}

	void GetStats ()
	{
		LifeTimeCoins = DataManager.data.LifeTimeCoins;
		LifeTimeDistance = DataManager.data.TotalDistance;
		LifeTimeGamesPlayed = DataManager.data.GamesPlayed;
		BestDistance = DataManager.data.BestDistance;
		BestCoins = DataManager.data.HighestCoins;

		TotalDistanceCovered.text = LifeTimeDistance.ToString ();
		Total_GamesPlayed.text = LifeTimeGamesPlayed.ToString ();
		Total_Coins.text = LifeTimeCoins.ToString ();
		HighestScoreText.text = _MaxScore.ToString ();
		BestDistanceText.text = BestDistance.ToString ();
		highestCoinsText.text = BestCoins.ToString ();
	}

	void SetStats ()
	{
		LifeTimeGamesPlayed++;
		DataManager.data.TotalDistance = LifeTimeDistance;
		DataManager.data.GamesPlayed = LifeTimeGamesPlayed;
		DataManager.data.BestDistance = BestDistance;
		DataManager.data.HighestCoins = BestCoins;
		TotalDistanceCovered.text = LifeTimeDistance.ToString ();
		Total_GamesPlayed.text = LifeTimeGamesPlayed.ToString ();
		Total_Coins.text = LifeTimeCoins.ToString ();
		HighestScoreText.text = _MaxScore.ToString ();
		BestDistanceText.text = BestDistance.ToString ();
		highestCoinsText.text = BestCoins.ToString ();
	}

	public void StoreCoinsShow ()
	{
		TotalCoinsUpdate (DataManager.data.TotalCoins);
	}

	public void TotalCoinsUpdate (int value)
	{
		total_Coins_Text_MainMenu.text = value.ToString ();
	}

	public void Coins_Update (int value)
	{
		_Coins += value;
		CoinsTextHud.text = _Coins.ToString ();
		// The bands are 100 wide, so every pickup inside a band reports that band's milestone
		// again; for example, 150 coins reports 100. A gain larger than 100 can step over a band,
		// which is then not reported. From 2500 upward, every call reports 2500.
		if (_Coins >= 100 && _Coins < 200) {
			ObjectiveManager.Instance.UpdateObjective (100, "Coins");
		} else if (_Coins >= 500 && _Coins < 600) {
			ObjectiveManager.Instance.UpdateObjective (500, "Coins");
		} else if (_Coins >= 1000 && _Coins < 1100) {
			ObjectiveManager.Instance.UpdateObjective (1000, "Coins");
		} else if (_Coins >= 1500 && _Coins < 1600) {
			ObjectiveManager.Instance.UpdateObjective (1500, "Coins");
		} else if (_Coins >= 2000 && _Coins < 2100) {
			ObjectiveManager.Instance.UpdateObjective (2000, "Coins");
		} else if (_Coins >= 2500) {
			ObjectiveManager.Instance.UpdateObjective (2500, "Coins");
		}
	}

	public void UpdateRedDiamonds ()
	{
		RedDiamonds++;
	}

	void ResetPopUp ()
	{
		DistancePopUp.gameObject.transform.DOMove (_OutPanel.position, 0.5f);
	}

	public void Score_Update ()
	{
		// While the player object is inactive, ticks change nothing, so distance pauses without
		// the timer being cancelled.
		if (!_GameManager.Instance.player.gameObject.activeSelf) {
			return;
		}
		_DistanceCovered++;

		// Every 500 ticks the popup slides to _InPanel over 0.5 s, and ResetPopUp slides it back
		// to _OutPanel 1.5 s later.
		if (_DistanceCovered % 500 == 0) {
			DistancePopUp.text = _DistanceCovered + " m";
			DistancePopUp.gameObject.transform.DOMove (_InPanel.position, 0.5f);
			Invoke ("ResetPopUp", 1.5f);
		}

		// Distance rises by exactly one per tick, so each equality test fires once per run.
		if (_DistanceCovered == 500) {
			ObjectiveManager.Instance.UpdateObjective (500, "Distance");
		} else if (_DistanceCovered == 1000) {
			ObjectiveManager.Instance.UpdateObjective (1000, "Distance");
		} else if (_DistanceCovered == 2000) {
			ObjectiveManager.Instance.UpdateObjective (2000, "Distance");
		} else if (_DistanceCovered == 3000) {
			ObjectiveManager.Instance.UpdateObjective (3000, "Distance");
		} else if (_DistanceCovered == 4000) {
			ObjectiveManager.Instance.UpdateObjective (4000, "Distance");
		}
		DistanceTextHud.text = _DistanceCovered.ToString () + " m";
		// For example, 100 m and 5 coins with the multiplier at 2 give ((100*2)+(5*100))*2 = 1400.
		_Score = ((_DistanceCovered * _Multiplier) + (_Coins * 100)) * _Multiplier;

		// Each point objective is reported on every tick while the score is inside its window. A
		// score that jumps across a window never reports that milestone, and above 400000 every
		// tick reports.
		if (_Score > 25000 && _Score < 25555) {
			ObjectiveManager.Instance.UpdateObjective (25000, "Points");
		} else if (_Score > 50000 && _Score < 55555) {
			ObjectiveManager.Instance.UpdateObjective (50000, "Points");
		} else if (_Score > 100000 && _Score < 111111) {
			ObjectiveManager.Instance.UpdateObjective (100000, "Points");
		} else if (_Score > 200000 && _Score < 222222) {
			ObjectiveManager.Instance.UpdateObjective (200000, "Points");
		} else if (_Score > 400000) {
			ObjectiveManager.Instance.UpdateObjective (400000, "Points");
		}

		if (_Score > _MaxScore) {
			_MaxScore = _Score;
			// FirstTimePlay becomes 1 only in GameOver, so the banner stays hidden during the
			// first run, when any score beats the stored best.
			if (DataManager.data.FirstTimePlay == 1) {
				if (showMaxScorePopUp) {
					BestScoreText.gameObject.SetActive (true);
					Invoke ("SetActiveFalse", 1.5f);
				}
			} else {
				BestScoreText.gameObject.SetActive (false);
			}
		}

		// These bests rise every tick but are saved only when GameOver calls SetStats.
		if (_DistanceCovered > BestDistance) {
			BestDistance = _DistanceCovered;
		}
		if (_Coins > BestCoins) {
			BestCoins = _Coins;
		}
		ScoreTextHud.text = _Score.ToString ();

	}

	void SetActiveFalse ()
	{
		BestScoreText.gameObject.SetActive (false);
		showMaxScorePopUp = false;
	}

	public void GameOver ()
	{
		CancelInvoke ("Score_Update");//shuts off the invoke repeating
		// Each call adds the run's coins to the stored total again, so this must run once per run.
		DataManager.data.TotalCoins += _Coins;
		DataManager.data.RedDiamonds = RedDiamonds;
		_TotalDistanceCovered += _DistanceCovered;

		HighScoreGO.text = _MaxScore.ToString ();
		scoreText_GO.text = _Score.ToString ();
		Distancetext_GO.text = _DistanceCovered.ToString () + " m";
		Coins_Text_GO.text = _Coins.ToString ();
		BestScoreText.gameObject.SetActive (false);
		LifeTimeDistance += _DistanceCovered;
		DataManager.data.FirstTimePlay = 1;
		DataManager.data.BestScore = _MaxScore;

		GoogleGameCenter.Instance.OnGPSSubmitScoreClicked ();
		// _TotalDistanceCovered starts at zero and sums only this session's runs. SetStats below
		// writes TotalDistance again from LifeTimeDistance, and that later write is the one that
		// remains.
		DataManager.data.TotalDistance = _TotalDistanceCovered;
		SetStats ();
	}

	public void ResetScore ()
	{
		// Only run values are reset; bests, lifetime stats and RedDiamonds carry over into the
		// next run.
		_Coins = 0;

		_DistanceCovered = 0;
		// Restarts the tick at once; the running repeat (Start's, on the first play) is cancelled
		// first, or two would run and distance would rise twice as fast.
		CancelInvoke ("Score_Update");
		InvokeRepeating ("Score_Update", 0f, 0.15f);

		showMaxScorePopUp = true;
		CoinsTextHud.text = _Coins.ToString ();
		ScoreTextHud.text = 0.ToString ();
	}


}
