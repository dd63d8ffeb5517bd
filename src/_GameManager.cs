/*
 * Runs the game flow: it switches UI panels and starts, pauses, continues and ends runs by calling
 * into the path, score, sound, tutorial, objective and timer singletons. Start shows the main menu
 * and PlayGame begins a run. GameOver disables the player's colliders and starts a one-second
 * countdown, and one second later it parks and hides the player at the checkpoint. From the
 * countdown the player can continue with Restart, paid in coins or by video with the score kept,
 * or start over with Retry. rewardNumber is set before each rewarded video so that RewardUser,
 * subscribed in OnEnable, knows which reward to grant.
 */
using UnityEngine;
using System.Collections;
using VacuumShaders.CurvedWorld;
using System.Collections.Generic;
using UnityEngine.UI;

public class _GameManager : MonoBehaviour
{

    // UI_Paenls
    [Header("UI_Paenls")]
    public GameObject _MainMenu;
    public GameObject _GameOver;
    public GameObject _RateUsPanel;
    /// <summary>
    /// The game-over screen swaps between these two panels: the countdown panel first, then the
    /// score panel once the countdown reaches zero.
    /// </summary>
    public GameObject gameOverScorePanel;
    public GameObject gameOverCountDownPanel;
    public GameObject _PauseMenu;
    public GameObject _HudMenu;
    public GameObject _Store;
    public GameObject _UpgradeStore;
    public GameObject _ExitPanel;
    public GameObject _ShowObjPanel;
    public GameObject notEnoughCoinsPanel;
    public GameObject adNotAvailablePanel;
    public GameObject player;
    public GameObject x2CoinsBtn;

    public Transform _CheckPoint;
    public Canvas mainCanvas;
    public bool isGirlSelected;

    public GameObject girl;
    public GameObject princess;
    public Animator playerAnimations;
    public RuntimeAnimatorController girlAnimtorController;
    public RuntimeAnimatorController princessAnimtorController;
    public RuntimeAnimatorController fashionGirlAnimtorController;

    public Avatar girlAvatar;
    public Avatar princessAvatar;
    public Avatar fashionGirlAvatar;

    public static _GameManager Instance;

    [Header("____________________________________________")]
    [Header("Sprites for Sound")]
    public Sprite _SoundOnSprite;
    public Sprite _SoundOffSprite;
    public Image _SoundImage;

	
	/// <summary>
	/// Set true by GameOver and false again by PlayGame, Restart, Retry and ReturnToMainMenu.
	/// </summary>
	[HideInInspector]
    public bool isPlayerDead = false;
	
	[HideInInspector]
    public bool isGamePaused = false; 
	
	[HideInInspector]
    public bool isGamePlay = false;



    public GameObject shieldPrefab;
    public GameObject magnetBar;
    public GameObject MagnetWall;

    public const string RemoveAds_IAP_Key = "com.zalterel.removeads";
    public const string Tutorial_key_Prefs = "Tutorial_Shown";
    public const string _RemoveAdPrefs = "RemoveAds";

    public Behaviour PlayerInput;

    public GoogleAnalyticsV4 googleanalytic;
    PathTurn turn;
    public bool isMagnetPick = false;
    bool isFirstPlay = true;
    /// <summary>
    /// Coin price of the next continue. It rises by 100 after each paid continue and returns to 100
    /// on Retry or ReturnToMainMenu.
    /// </summary>
    public int coinsToRetry = 100;
    private bool _soundOn = true;

    public bool magnetOn;
    /// <summary>
    /// Seconds left on the save-me countdown, lowered once per CountDown call.
    /// </summary>
    public int countDownTimer;
    /// <summary>
    /// Records which rewarded video was requested (1 coins, 2 continue, 3 double coins) so
    /// RewardUser can act on it when the video completes.
    /// </summary>
    int rewardNumber;

    public Sprite saveMeBG;
    public Sprite gameOverBG;


    /// <summary>
    /// Counts play presses toward the rate-us popup.
    /// </summary>
    public int playBtnClicked;


    /// <summary>
    /// Keeps the first instance as Instance, and a later copy destroys its own GameObject. Destroy
    /// is deferred to the end of the frame, so the resets below still run on that copy.
    /// </summary>
    private void Awake()
    {
        if (Instance == null)
        {

            Instance = this;

        }
        else
        {
            Destroy(gameObject);
        }
        isMagnetPick = false;
        isPlayerDead = false;

        // Parks the player at the checkpoint and disables input, so nothing moves until PlayGame
        // enables it.
        player.transform.position = _CheckPoint.position;

        isGamePaused = false;
        isGamePlay = false;

        // Cached for WaitGameOver, which resets path turns through it.
        turn = FindObjectOfType<PathTurn>();

        PlayerInput.enabled = false;

    }

    private void OnEnable()
    {
        // Subscribed only while this component is enabled, so rewarded-video completions reach
        // RewardUser only on an active manager.
        ConsoliAds.onRewardedVideoAdCompletedEvent += RewardUser;
    }

    private void OnDisable()
    {
        ConsoliAds.onRewardedVideoAdCompletedEvent -= RewardUser;

    }

    /// <summary>
    /// WaitForSeconds runs on scaled time, so while timeScale is 0 the object is not activated
    /// until play resumes.
    /// </summary>
    public IEnumerator Timer_To_Activate_Object( float time, GameObject go)
    {
        yield return new WaitForSeconds(time);
        go.SetActive(true);
    }


    private void Start()
    {
        // Stops the device from dimming or locking the screen while the game runs.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        _MainMenu.SetActive(true);
        

        _ScoreManager.Instance.CoinsShow();
        _GameManager.Instance.googleanalytic.LogScreen("Main View");
        googleanalytic.StartSession();
    }
    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape)) // if user pressed the back key
        {
            // On the main menu, the back key shows an interstitial when ads are not removed, then
            // opens the exit panel after one second of scaled time.
            if (_MainMenu.gameObject.activeSelf)
            {
                if (DataManager.data.RemoveAdds == 0)
                {
                    ConsoliAds.Instance.ShowInterstitial((int)ConsoliAds.Interstitial.OnGameExitPanel);
                }
                Invoke("WaitForGameExitPanel", 1f);
            }
            else if(_Store.activeSelf)
            {
                _Store.SetActive(false);
                _UpgradeStore.SetActive(true);
            }
            
        }


    }



    public void PlayBtnCallBack()
    {
        // Every fifth call resets the counter and shows the rate-us panel half a second later.
        // Presses 1 to 4 only count, and press 5 sets the counter back to 0.
        playBtnClicked ++;
        if(playBtnClicked >= 5)
        {
            playBtnClicked = 0;
            Invoke("ShowRateUsPopup", 0.5f);
        }
    }

    void ShowRateUsPopup()
    {
        _RateUsPanel.SetActive(true);
    }

    void WaitForGameExitPanel()
    {
        _ExitPanel.SetActive(true);
    }

    public void PlayGame()
    {
        
        if (DataManager.data.RemoveAdds == 0)
        {
            // Only the first play in this manager's lifetime uses this interstitial placement;
            // later plays use the other one.
            if (isFirstPlay)
            {
                ConsoliAds.Instance.ShowInterstitial((int)ConsoliAds.Interstitial.OnPlayButton2nd);
                isFirstPlay = false;
            }
            else
            {
                ConsoliAds.Instance.ShowInterstitial((int)ConsoliAds.Interstitial.OnPlayButton);
            }
        }
        VacuumShaders.CurvedWorld.PathManager.get.Reset();
        ObjectiveManager.Instance.Reset();
        Time.timeScale = 1f;
        _SoundManager.Instance.Play_Gameplay_Sound();
        _SoundManager.Instance.Play_ButtonClick_Sound();

        TutorialManager.Instance.StartTutorail();

        // Slot 0 is set to the initial chunk before StartGame, so each new run begins from the
        // same chunk. Restart puts a random chunk there instead.
        VacuumShaders.CurvedWorld.PathManager.get.chunks[0] = VacuumShaders.CurvedWorld.PathManager.get.initial_Chunk;

        VacuumShaders.CurvedWorld.PathManager.get.StartGame();
        _ScoreManager.Instance.ResetScore();
        player.SetActive(true);
        isPlayerDead = false;
        ColliderReset(false);
        PlayerInput.enabled = true;
        VacuumShaders.CurvedWorld.PathManager.get.StopGame();
        Timer.instance.RestartWait();

        _GameManager.Instance.googleanalytic.LogScreen("GamePlayScene");
    }

    public void PauseGame()
    {
        if (DataManager.data.RemoveAdds == 0)
        {
            ConsoliAds.Instance.ShowInterstitial((int)ConsoliAds.Interstitial.OnResumePanel);
        }
        // With timeScale at 0, physics, deltaTime-based movement and scaled-time Invoke and
        // WaitForSeconds delays all halt until a resume path sets it back to 1.
        Time.timeScale = 0f;
        _SoundManager.Instance.Play_ButtonClick_Sound();
        _SoundManager.Instance.MenuSound();
        
        VacuumShaders.CurvedWorld.PathManager.get.StopGame();
    }

    /// <summary>
    /// Restarts the Timer and the gameplay sound. Resume, below, restores time with menu sound and
    /// no timer call.
    /// </summary>
    public void ResumeGame()
    {
        Timer.instance.StartTimer();
        _SoundManager.Instance.Play_Gameplay_Sound();
        Time.timeScale = 1f;
        _SoundManager.Instance.Play_ButtonClick_Sound();
        

    }

    public void Resume()
    {
        Time.timeScale = 1;
        _SoundManager.Instance.MenuSound();

        _ScoreManager.Instance.CoinsShow();

    }

    public void GameOver()
    {
        print("Game Over");
        // Run coins are added to the lifetime total here, before any doubling by the 2x reward.
        DataManager.data.LifeTimeCoins += _ScoreManager.Instance._Coins ;
        // Passing true disables the player's colliders, so no further hits register after death.
        ColliderReset(true);

        _GameManager.Instance.magnetOn = false;
        _GameManager.Instance.googleanalytic.LogScreen("GameOverScene");

        _SoundManager.Instance.BG_Source.Stop();
        player.GetComponent<PlayerMovement>().GameOver();
        _ScoreManager.Instance.CoinsShow();
        TutorialManager.Instance.GameOver();
        _ScoreManager.Instance.GameOver();
        _Player_PickUps.pickUps.StopMegnet();
        isPlayerDead = true;
        ObjectiveManager.Instance.GameOver();


        _GameOver.transform.GetChild(0).GetComponent<Image>().sprite = saveMeBG;
        gameOverCountDownPanel.SetActive(true);
        gameOverScorePanel.SetActive(false);

        // Starting at 6, with a tick every second from one second, the display shows 5, 4 and so
        // on and reaches 0 on the sixth tick.
        countDownTimer = 6;
        _ScoreManager.Instance.gameOver_CountDownPanel_Coins_Text.text = coinsToRetry.ToString();

        InvokeRepeating("CountDown", 1, 1);
        // The player is hidden and moved to the checkpoint one second later, while the countdown
        // panel is already showing.
        Invoke("WaitGameOver", 1f);

    }

    void WaitGameOver()
    {
        VacuumShaders.CurvedWorld.PathManager.get.StopGame();
        _GameOver.SetActive(true);
        turn.PathTurnReset();
        VacuumShaders.CurvedWorld.PathManager.get.GameOver();
        _HudMenu.SetActive(false);
        player.GetComponent<Rigidbody>().useGravity = false;
        player.transform.position = _CheckPoint.position;
        player.gameObject.SetActive(false);
    }

    public void CountDown()
    {
        countDownTimer--;
        _ScoreManager.Instance.gameOverCountDownText.text = countDownTimer.ToString();

        // At zero the screen switches from the save-me view to the score view and offers the 2x
        // button. The repeat is cancelled here only when the objective is clear; otherwise it
        // keeps ticking until Retry, Restart, ReturnToMainMenu or the 2x button cancels it.
        if (countDownTimer <= 0)
        {
            if (ObjectiveManager.Instance.isObjectiveClear)
            {
                CancelInvoke("CountDown");
                _ShowObjPanel.SetActive(true);
            }
            _GameOver.transform.GetChild(0).GetComponent<Image>().sprite = gameOverBG;
            gameOverCountDownPanel.SetActive(false);
            gameOverScorePanel.SetActive(true);
            x2CoinsBtn.SetActive(true);
        }
    }

    public void gameOverCountDownPanelCoinRetryBtnCallBack()
    {
        // The price must not exceed the saved coins. With 350 coins, the first continue costs 100
        // (250 left), the second costs 200 (50 left), and a third at 300 shows the
        // not-enough-coins panel.
        if(coinsToRetry <= DataManager.data.TotalCoins)
        {
            // Cancelling the countdown and clearing isObjectiveClear keep the objective panel and
            // score view from appearing over the continued run.
            CancelInvoke("CountDown");
            ObjectiveManager.Instance.isObjectiveClear = false;
            DataManager.data.TotalCoins -= coinsToRetry;
            coinsToRetry += 100;
            Restart();
        }
        else
        {
            notEnoughCoinsPanel.SetActive(true);
        }
    }

    public void gameOverCountDownPanelAdRetryBtnCallBack()
    {
        if (!ConsoliAds.Instance.IsRewardedVideoAvailable((int)ConsoliAds.Rewarded.OnYesButton))
        {
            ShowAdNotAvailablePanel();
        }
        else
        {
            // Set before the video, so RewardUser runs the continue branch when the video
            // completes.
            rewardNumber = 2;
            ConsoliAds.Instance.ShowRewardedVideo((int)ConsoliAds.Rewarded.Rewarded3rd);
        }
    }

    public void gameOverScorePanel2xBtnCallBack()
    {
        if (!ConsoliAds.Instance.IsRewardedVideoAvailable((int)ConsoliAds.Rewarded.OnYesButton))
        {
            ShowAdNotAvailablePanel();
        }
        else
        {
            // Choice 3 doubles this run's coins. The countdown is cancelled when the video is
            // shown, not when it completes.
            rewardNumber = 3;
            ConsoliAds.Instance.ShowRewardedVideo((int)ConsoliAds.Rewarded.Rewarded3rd);
            CancelInvoke("CountDown");
        }
    }

    /// <summary>
    /// True disables and false enables the colliders. GetComponentsInChildren without
    /// includeInactive skips colliders on inactive child objects.
    /// </summary>
    void ColliderReset(bool value)
    {
        if (value == true)
        {
            foreach (Collider col in player.gameObject.GetComponentsInChildren<Collider>())
            {
                col.enabled = false;
            }

        }
        else
        {

            foreach (Collider col in player.gameObject.GetComponentsInChildren<Collider>())
            {
                col.enabled = true;
            }
        }
    }

    public void ReturnToMainMenu()
    {
        // Resets the retry price and time scale, so a paused or finished run can be abandoned
        // cleanly, and cancels the countdown at the end.
        coinsToRetry = 100;
        Time.timeScale = 1;
        VacuumShaders.CurvedWorld.PathManager.get.Reset();
        _Player_PickUps.pickUps.StopMegnet();
        _ScoreManager.Instance.CoinsShow();
        _SoundManager.Instance.Play_ButtonClick_Sound();
        _SoundManager.Instance.MenuSound();
        VacuumShaders.CurvedWorld.PathManager.get.Reset();
        VacuumShaders.CurvedWorld.PathManager.get.GameOver();
        ColliderReset(false);
        player.SetActive(false);
        isPlayerDead = false;
        _GameOver.SetActive(false);
        _MainMenu.SetActive(true);
        _HudMenu.SetActive(false);
        CancelInvoke("CountDown");
        
    }

    /// <summary>
    /// Continues after death. Unlike Retry, it keeps the current score and the raised retry price
    /// and restarts Score_Update every 0.15 seconds.
    /// </summary>
    public void Restart()
    {
        if (DataManager.data.RemoveAdds == 0)
        {
            ConsoliAds.Instance.ShowInterstitial((int)ConsoliAds.Interstitial.OnRestartPanel);
        }
        Time.timeScale = 1;
        _ScoreManager.Instance.InvokeRepeating("Score_Update", 0f, 0.15f);
        player.SetActive(true);
        _SoundManager.Instance.Play_Gameplay_Sound();
        _SoundManager.Instance.Play_ButtonClick_Sound();
        _Player_PickUps.pickUps.StopMegnet();
        ObjectiveManager.Instance.Reset();

        ColliderReset(false);

        player.transform.position = _CheckPoint.position;
        TutorialManager.Instance.StartTutorail();
        shieldPrefab.SetActive(false);
        magnetBar.SetActive(false);
        MagnetWall.SetActive(false);

        _HudMenu.SetActive(true);
        // Random.Range with int bounds excludes the upper bound. With 5 chunks the index is 0 to
        // 4, so slot 0 may be refilled with its own chunk.
        VacuumShaders.CurvedWorld.PathManager.get.chunks[0] = VacuumShaders.CurvedWorld.PathManager.get.chunks[Random.Range(0, VacuumShaders.CurvedWorld.PathManager.get.chunks.Length)];
        VacuumShaders.CurvedWorld.PathManager.get.ReGeneratePath();
        isPlayerDead = false;
        _GameOver.SetActive(false);
        Timer.instance.RestartWait();
        CancelInvoke("CountDown");


    }

    /// <summary>
    /// Starts a fresh run: the retry price goes back to 100, the score is reset and slot 0 is set
    /// to the initial chunk.
    /// </summary>
    public void Retry()
    {
        if (DataManager.data.RemoveAdds == 0)
        {
            ConsoliAds.Instance.ShowInterstitial((int)ConsoliAds.Interstitial.OnRestartPanel);
        }
        Time.timeScale = 1;
        coinsToRetry = 100;
        player.SetActive(true);
        _SoundManager.Instance.Play_Gameplay_Sound();
        _SoundManager.Instance.Play_ButtonClick_Sound();
        _Player_PickUps.pickUps.StopMegnet();
        ObjectiveManager.Instance.Reset();

        ColliderReset(false);

        player.transform.position = _CheckPoint.position;
        TutorialManager.Instance.StartTutorail();
        shieldPrefab.SetActive(false);
        magnetBar.SetActive(false);
        MagnetWall.SetActive(false);

        _HudMenu.SetActive(true);
        _ScoreManager.Instance.ResetScore();
        VacuumShaders.CurvedWorld.PathManager.get.chunks[0] = VacuumShaders.CurvedWorld.PathManager.get.initial_Chunk;
        VacuumShaders.CurvedWorld.PathManager.get.ReGeneratePath();
        isPlayerDead = false;
        _GameOver.SetActive(false);
        Timer.instance.RestartWait();
        CancelInvoke("CountDown");


    }

    void ActivePlayer()
    {
    }

    public void Sound()
    {
        // The flag is flipped first, so Pause_Resume_GameplaySounds receives false when sound
        // turns off and true when it turns back on.
        if (_soundOn)
        {
            _soundOn = false;
            _SoundImage.sprite = _SoundOffSprite;
            _SoundManager.Instance.Pause_Resume_GameplaySounds(!_soundOn);
        }
        else
        {
            _SoundImage.sprite = _SoundOnSprite;
            _soundOn = true;
            _SoundManager.Instance.Pause_Resume_GameplaySounds(!_soundOn);
        }
    }



    [Header("Animators")]
    public TransitionMove[] allAnimators;
    bool isOn;


    public void SettingsButtonOnPress()
    {
        _SoundManager.Instance.Play_ButtonClick_Sound();
        // isOn records whether the animators were last played forward; each press plays them the
        // other way.
        if (!isOn)
        {
            foreach (TransitionMove transitionMove in allAnimators)
            {
                transitionMove.playForward();
            }
            isOn = true;
        }
        else if (isOn)
        {
            foreach (TransitionMove transitionMove in allAnimators)
            {
                transitionMove.playReverse();
            }
            isOn = false;
        }

    }

    /// <summary>
    /// Forces the collapsed state whatever isOn was, so the next settings press plays forward
    /// again.
    /// </summary>
    public void SetIDleButton()
    {

        foreach (TransitionMove transitionMove in allAnimators)
        {
            transitionMove.playReverse();
        }
        isOn = false;
    }

    public void GameExit()
    {
        Application.Quit();
    }

    public void MoreAppsButton()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample%20Studio&hl=en");
    }
    public void LikeUsButton()
    {
        _RateUsPanel.SetActive(true);
    }


    public void VideoRewardBtnCallBack()
    {
        if(!ConsoliAds.Instance.IsRewardedVideoAvailable((int)ConsoliAds.Rewarded.OnYesButton))
        {
            ShowAdNotAvailablePanel();
        }
        else
        {
            // Choice 1 grants 100 coins once the video completes.
            rewardNumber = 1;
            ConsoliAds.Instance.ShowRewardedVideo((int)ConsoliAds.Rewarded.Rewarded3rd);
        }
        
    }

    /// <summary>
    /// Runs on the ad SDK's rewarded-video completion event and grants the reward chosen by
    /// rewardNumber. Case 2 continues the run like a paid retry but charges no coins, and values
    /// other than 1 to 3 do nothing.
    /// </summary>
    void RewardUser()
    {
        switch (rewardNumber)
        {
            case 1:
                DataManager.data.TotalCoins += 100;
                break;
            case 2:
                CancelInvoke("CountDown");
                ObjectiveManager.Instance.isObjectiveClear = false;
                Restart();
                break;
            case 3:
                // For example, 40 run coins become 80; 80 is added to the saved total and shown,
                // and the 2x button is hidden.
                _ScoreManager.Instance._Coins = _ScoreManager.Instance._Coins * 2;
                DataManager.data.TotalCoins += _ScoreManager.Instance._Coins;
                _ScoreManager.Instance.Coins_Text_GO.text = _ScoreManager.Instance._Coins.ToString();
                x2CoinsBtn.SetActive(false);
                break;
            default:
                break;
        }
    }

    public void RateUsYesBtnCallBack()
    {
        _RateUsPanel.SetActive(false);
        Application.OpenURL("http://play.google.com/store/apps/details?id=com.samplestudio.run.princess.castle");
    }

    public void RateUsNoBtnCallBack()
    {
        _RateUsPanel.SetActive(false);
    }
    /// <summary>
    /// The notice hides itself after one second of scaled time.
    /// </summary>
    void ShowAdNotAvailablePanel()
    {
        adNotAvailablePanel.SetActive(true);
        Invoke("DisableAdNotAvailablePanel", 1);
    }
    void DisableAdNotAvailablePanel()
    {
        adNotAvailablePanel.SetActive(false);
    }

    public void LeaderBoardBtnCallBack()
    {
        GoogleGameCenter.Instance.OnGPSShowScoreClicked();
    }
}
