using System.Text.RegularExpressions;
using UnityEngine;
using VacuumShaders.CurvedWorld;
using Xunit;

/// <summary>
/// One short test a job of the game, played through the scene the start builds.
/// </summary>
public class JobTests : GameTest
{
    [Fact]
    public void LaunchShowsTheMainMenuWithSavedTotals()
    {
        // These are seeded before Launch so the main menu reads them on load, and the three values
        // differ so that each text is matched to its own key.
        PlayerPrefs.SetInt("TotalCoins", 250);
        PlayerPrefs.SetInt("BestScore", 900);
        PlayerPrefs.SetInt("LifeTimeCoins", 40);
        Launch();
        Assert.True(scene.mainMenu.activeSelf);
        Assert.Equal("250", scene.scoreManager.mainMenuTextCoins.text);
        Assert.Equal("900", scene.scoreManager.mainMenuHighScoreText.text);
        Assert.Equal("40", scene.scoreManager.Total_Coins.text);
        Assert.Contains("[Analytics] session start", Printed);
        // The more-games button changes its sprite over time: image 1 is expected at 0.3 s after
        // launch and image 2 by 1.0 s.
        Wait(0.3f);
        Assert.Same(Timer.instance.moreGamesImage1, Timer.instance.moreGamesBtn.sprite);
        Wait(0.7f);
        Assert.Same(Timer.instance.moreGamesImage2, Timer.instance.moreGamesBtn.sprite);
    }

    [Fact]
    public void PlayBuildsThePathAndStartsTheRunAfterTheCountdown()
    {
        Launch();
        Tap("PlayGame");
        // The play tap alone is expected to show the interstitial tagged OnPlayButton2nd.
        Assert.Contains("interstitial 1 (OnPlayButton2nd)", Printed);
        // The path starts as three chunks laid end to end with the initial one first, so the third
        // chunk begins at 2 × chunkSize on z.
        Assert.Equal(3, scene.path.transform.childCount);
        Assert.Equal("InitialChunk", scene.path.transform.GetChild(0).name);
        Assert.Equal(2 * PathManager.chunkSize, scene.path.transform.GetChild(2).position.z);
        // The countdown starts at 3 with a tick sound and drops by one each second, so it reads 2
        // after Wait(1).
        Assert.Equal("3", scene.timerText.text);
        Assert.Contains("[Audio] Effects plays Tick once", Printed);
        Wait(1);
        Assert.Equal("2", scene.timerText.text);
        // After 4 s in all, the timer text is hidden, the player is active and the path runs at
        // speed 1.
        Wait(3);
        Assert.False(scene.timerText.gameObject.activeSelf);
        Assert.True(scene.player.activeSelf);
        Assert.Equal(1f, scene.path.speed);
        // These values are read 5 s after the tap and follow from the game's own speed and scoring
        // rates, so a change to either shifts them.
        Wait(1);
        Assert.Equal("7 m", scene.scoreManager.DistanceTextHud.text);
        Assert.Equal("28", scene.scoreManager.ScoreTextHud.text);
        // Setting the distance just below 500 lets the next frames cross the 500 m mark, which
        // brings up the pop-up; after 0.8 s it is expected to sit at _InPanel's x.
        scene.scoreManager._DistanceCovered = 499;
        Wait(0.8f);
        Assert.Equal("500 m", scene.scoreManager.DistancePopUp.text);
        Assert.Equal(scene.scoreManager._InPanel.position.x, scene.scoreManager.DistancePopUp.transform.position.x);
    }

    [Fact]
    public void TiltSteersOnlyOnceUnlockedAndJumpSlideAnimate()
    {
        Launch();
        Tap("PlayGame");
        // The tilt is set during the countdown: 4.2 s after the tap the player has not moved, and
        // by 5.2 s it has moved more than 0.5 to the right.
        Input.acceleration = new Vector3(0.5f, 0, -1);
        Wait(4.2f);
        Assert.Equal(0f, scene.player.transform.position.x);
        Wait(1);
        Assert.True(scene.player.transform.position.x > 0.5f);
        // Steering changes only x, so y and z are expected to stay at these values.
        Assert.Equal(-8.8f, scene.player.transform.position.y);
        Assert.Equal(-3.2f, scene.player.transform.position.z);
        // Without the shield, a random obstacle could end the run during the five-second wait
        // below.
        Shield();
        Animator animator = scene.player.GetComponent<Animator>();
        Tap("Jump");
        Assert.True(animator.GetBool("Jump"));
        // A second Jump while the first is still running is expected to play no second Jump sound;
        // the regex counts the matches in everything printed.
        Tap("Jump");
        Assert.Single(Regex.Matches(Printed, "Effects plays Jump once"));
        // The Jump flag is expected to clear within 0.2 s.
        Wait(0.2f);
        Assert.False(animator.GetBool("Jump"));
        Tap("Slide");
        Assert.True(animator.GetBool("Slide"));
        Assert.Contains("[Audio] Effects plays Slide once", Printed);
        // The right wall's box stops the player, give or take the last frame's step.
        Wait(5);
        Assert.InRange(scene.player.transform.position.x, 2, 2 + 3.5f * Engine.FrameTime);
        // Touching the wall stops steering until the collision ends, so every other frame ends
        // at the wall.
        Engine.Frame();
        float x = scene.player.transform.position.x;
        Engine.Frame();
        // Taking the lower of two frames in a row picks the one that ended at the wall at x = 2;
        // the last argument compares to 3 decimal places.
        Assert.Equal(2f, System.Math.Min(x, scene.player.transform.position.x), 3);
    }

    [Fact]
    public void TheWorldScrollsRecyclesAndBends()
    {
        // A pick never repeats the slot used last, so two pooled objects take turns. Placed
        // beyond the bridge, they never reach its trigger ahead of the player.
        Launch(() =>
        {
            // This leaves two prefabs to pick from, the fire prefab and the handler's own fourth
            // entry, and with both ranges at 200 each placed object lands at z = 200.
            scene.handler.objectsToSpwn = new[] { scene.firePrefab, scene.handler.objectsToSpwn[3] };
            scene.handler.minRange = scene.handler.maxRange = 200;
        });
        // Before play, 3.1 s is enough for the handler to place its first two objects, both at z =
        // 200.
        Wait(3.1f);
        Assert.Equal(200f, scene.handler.transform.GetChild(0).position.z);
        Assert.Equal(200f, scene.handler.transform.GetChild(1).position.z);
        Play();
        Shield();
        // Both are kept before the run scrolls: first is the chunk that gets recycled, and last is
        // the one it must end up behind.
        Transform first = scene.path.transform.GetChild(0), last = scene.path.transform.GetChild(2);
        GameObject coin = Object.Instantiate(scene.coinPrefab);
        GameObject obstacle = Object.Instantiate(scene.firePrefab);
        obstacle.transform.position = new Vector3(5, 0, 20);
        // A coin placed where an obstacle stands is expected to be hidden within 0.1 s and to have
        // turned away from the identity rotation.
        coin.transform.position = new Vector3(5, -7.8f, 20);
        Wait(0.1f);
        Assert.NotEqual(Quaternion.identity.y, coin.transform.rotation.y);
        Assert.False(coin.activeSelf);
        GameObject pooled = ObjectHandler.instance.transform.GetChild(0).gameObject;
        pooled.SetActive(true);
        // A pooled object moved to z = -11.5 is expected to be switched off within 0.1 s.
        pooled.transform.position = new Vector3(0, 0, -11.5f);
        Wait(0.1f);
        Assert.False(pooled.activeSelf);
        Wait(10);
        // After 10 more seconds, the falling object in the first chunk is expected to have set its
        // Animator's Yes flag.
        Assert.True(first.GetComponentInChildren<Object_Droping>().GetComponentInParent<Animator>().GetBool("Yes"));
        Wait(2);
        // Two seconds later the first chunk is expected to sit one chunkSize beyond the last, to 2
        // decimal places.
        Assert.Equal(last.position.z + PathManager.chunkSize, first.position.z, 2);
        // The recycled chunk spawns one power-up.
        int powerUps = 0;
        for (int i = 0; i < first.childCount; i++)
        {
            // Power-ups are told apart by tag, matched against the keys of scene.powerUps, the
            // same names Touch uses in other tests.
            powerUps += scene.powerUps.ContainsKey(first.GetChild(i).tag) ? 1 : 0;
        }
        Assert.Equal(1, powerUps);
        // By now the path is expected to run faster than its starting speed of 1.
        Assert.True(scene.path.speed > 1);
        Assert.NotNull(first.GetComponentInChildren<RotateScript>());
        // The curved world starts flat and is expected to bend on y only after another 28 s.
        Assert.Equal(0f, scene.curvedWorld._V_CW_Bend_Y);
        Wait(28);
        Assert.True(scene.curvedWorld._V_CW_Bend_Y > 0);
    }

    [Fact]
    public void TouchingACoinCountsItAndReportsCoinObjectives()
    {
        Launch();
        Play();
        GameObject coin = Touch(scene.coinPrefab);
        Assert.False(coin.activeSelf);
        Assert.Equal("1", scene.scoreManager.CoinsTextHud.text);
        // From 98 coins, the next coin makes 99 and leaves objective 1 unset, and the one after
        // makes 100 and sets it, so objective 1 clears at 100 coins.
        scene.scoreManager._Coins = 98;
        Touch(scene.coinPrefab);
        Assert.False(scene.objectives._ListOfObjectives[1].isOn);
        Touch(scene.coinPrefab);
        Assert.True(scene.objectives._ListOfObjectives[1].isOn);
    }

    [Fact]
    public void PowerUpsMagnetShieldBoosterDoubleCoinsAndRedDiamonds()
    {
        Launch();
        // No pooled coin comes near, so only the coins placed here count.
        scene.handler.gameObject.SetActive(false);
        Play();
        Touch(scene.powerUps["Magnet"]);
        Assert.True(_GameManager.Instance.magnetOn);
        Assert.True(_GameManager.Instance.magnetBar.activeSelf);
        GameObject coin = Object.Instantiate(scene.coinPrefab);
        // A coin 6 units ahead is expected to be pulled in by the magnet and counted within 0.5 s.
        coin.transform.position = scene.player.transform.position + new Vector3(0, 0, 6);
        Wait(0.5f);
        Assert.False(coin.activeSelf);
        Assert.Equal(1, scene.scoreManager._Coins);
        Touch(scene.powerUps["Shield"]);
        // With the shield on, touching fire is expected to leave the player alive.
        Die();
        Assert.False(_GameManager.Instance.isPlayerDead);
        Touch(scene.powerUps["Booster"]);
        Assert.Equal(3f, scene.path.speed);
        Touch(scene.powerUps["DoubleCoins"]);
        // Under DoubleCoins one coin adds 2, so the count goes from 1 (the magnet's coin) to 3.
        Touch(scene.coinPrefab);
        Assert.Equal(3, scene.scoreManager._Coins);
        Touch(scene.powerUps["RedDiamond"]);
        Assert.Equal(1, scene.scoreManager.RedDiamonds);
        // After 10 s the magnet bar and the shield are off, the booster's speed of 3 has fallen to
        // 1.75, and a coin counts 1 again, which shows DoubleCoins has ended.
        Wait(10);
        Assert.False(_GameManager.Instance.magnetBar.activeSelf);
        Assert.False(_GameManager.Instance.shieldPrefab.activeSelf);
        Assert.Equal(1.75f, scene.path.speed);
        int coins = scene.scoreManager._Coins;
        Touch(scene.coinPrefab);
        Assert.Equal(coins + 1, scene.scoreManager._Coins);
    }

    [Fact]
    public void AnObstacleEndsTheRunWithSaveMeThenScore()
    {
        Launch();
        Play();
        // The red diamond picked up before death is expected to be saved with the run: 1 red
        // diamond, 1 game played and the run's score as best score.
        Touch(scene.powerUps["RedDiamond"]);
        Die();
        Assert.True(_GameManager.Instance.isPlayerDead);
        Assert.Contains("submitted to best_score", Printed);
        Assert.Equal(1, DataManager.data.RedDiamonds);
        Assert.Equal(1, DataManager.data.GamesPlayed);
        Assert.Equal(scene.scoreManager._Score, DataManager.data.BestScore);
        // About 1 s after death the save-me countdown shows 5 with the player and HUD hidden; 5 s
        // later it reads 0 and the score panel shows the double-coins button, with the objectives
        // panel closed.
        Wait(1.1f);
        Assert.Equal("5", scene.scoreManager.gameOverCountDownText.text);
        Assert.True(_GameManager.Instance.gameOverCountDownPanel.activeSelf);
        Assert.False(scene.player.activeSelf);
        Assert.False(scene.hud.activeSelf);
        Wait(5);
        Assert.Equal("0", scene.scoreManager.gameOverCountDownText.text);
        Assert.True(_GameManager.Instance.gameOverScorePanel.activeSelf);
        Assert.True(_GameManager.Instance.x2CoinsBtn.activeSelf);
        Assert.False(_GameManager.Instance._ShowObjPanel.activeSelf);
    }

    [Fact]
    public void ContinuingWithCoinsCostsMoreEachTime()
    {
        // 150 coins pay 100 for the first continue, leaving 50, and the price rises to 200; the
        // second attempt with 50 coins only opens the not-enough-coins panel and takes nothing.
        PlayerPrefs.SetInt("TotalCoins", 150);
        Launch();
        Play();
        Die();
        Wait(1.1f);
        Tap("gameOverCountDownPanelCoinRetryBtnCallBack");
        Assert.Equal(50, DataManager.data.TotalCoins);
        Assert.Equal(200, _GameManager.Instance.coinsToRetry);
        Assert.False(_GameManager.Instance._GameOver.activeSelf);
        // 4.7 s waits out the countdown before the run resumes.
        Wait(4.7f);
        Assert.True(scene.player.activeSelf);
        Die();
        Wait(1.1f);
        Tap("gameOverCountDownPanelCoinRetryBtnCallBack");
        Assert.True(_GameManager.Instance.notEnoughCoinsPanel.activeSelf);
        Assert.Equal(50, DataManager.data.TotalCoins);
    }

    [Fact]
    public void RewardedAdsGrantCoinsAContinueAndDoubleCoins()
    {
        Launch();
        // GameTest makes a rewarded video available, so this tap grants 100 coins.
        Tap("VideoRewardBtnCallBack");
        Assert.Equal(100, DataManager.data.TotalCoins);
        Play();
        Die();
        Wait(1.1f);
        // The ad continue costs no coins and leaves the coin price at 100.
        Tap("gameOverCountDownPanelAdRetryBtnCallBack");
        Assert.False(_GameManager.Instance._GameOver.activeSelf);
        Assert.Equal(100, _GameManager.Instance.coinsToRetry);
        Wait(4.7f);
        Touch(scene.coinPrefab);
        Die();
        // 6.1 s covers the 1 s before the save-me panel and its 5 s countdown, so the score panel
        // with the 2x button is up.
        Wait(6.1f);
        // Doubling the run's single coin shows 2, the total rises from 100 to 103, and the 2x
        // button hides.
        Tap("gameOverScorePanel2xBtnCallBack");
        Assert.Equal("2", scene.scoreManager.Coins_Text_GO.text);
        Assert.Equal(103, DataManager.data.TotalCoins);
        Assert.False(_GameManager.Instance.x2CoinsBtn.activeSelf);
        // With no video available, the not-available panel shows for under a second and the coins
        // stay at 103.
        ConsoliAds.rewardedVideoAvailable = false;
        Tap("VideoRewardBtnCallBack");
        Assert.True(_GameManager.Instance.adNotAvailablePanel.activeSelf);
        Wait(1);
        Assert.False(_GameManager.Instance.adNotAvailablePanel.activeSelf);
        Assert.Equal(103, DataManager.data.TotalCoins);
    }

    [Fact]
    public void RestartKeepsTheRunRetryStartsAfreshMenuLeaves()
    {
        // 500 coins pay for the continue; the coin retry keeps the run's 1 coin, while Retry after
        // the next death resets coins to 0, the price to 100 and the path to its initial chunk.
        PlayerPrefs.SetInt("TotalCoins", 500);
        Launch();
        Play();
        Touch(scene.coinPrefab);
        Die();
        Wait(1.1f);
        Tap("gameOverCountDownPanelCoinRetryBtnCallBack");
        Assert.Equal(1, scene.scoreManager._Coins);
        Wait(4.7f);
        Die();
        Wait(1.1f);
        Tap("Retry");
        Assert.Equal(100, _GameManager.Instance.coinsToRetry);
        Assert.Equal(0, scene.scoreManager._Coins);
        Assert.Equal("InitialChunk", scene.path.transform.GetChild(0).name);
        Assert.True(scene.hud.activeSelf);
        // Returning to the menu hides the player and the HUD.
        Tap("ReturnToMainMenu");
        Assert.True(scene.mainMenu.activeSelf);
        Assert.False(scene.player.activeSelf);
        Assert.False(scene.hud.activeSelf);
    }

    [Fact]
    public void PauseStopsTimeAndResumeCountsDownToTheStoredSpeed()
    {
        Launch();
        Play();
        // A speed of 2 set by hand shows that resuming restores the stored speed rather than the
        // starting speed of 1.
        scene.path.speed = 2;
        Tap("PauseGame");
        Assert.Equal(0f, Time.timeScale);
        Assert.True(scene.pauseMenu.activeSelf);
        string distance = scene.scoreManager.DistanceTextHud.text;
        // Wait runs on scaled time, so at a time scale of 0 the distance text is expected not to
        // change.
        Wait(2);
        Assert.Equal(distance, scene.scoreManager.DistanceTextHud.text);
        Tap("ResumeGame");
        Assert.False(scene.pauseMenu.activeSelf);
        // Resuming starts a new 3-second countdown, and 4.1 s later the path runs at the stored
        // speed of 2.
        Assert.Equal("3", scene.timerText.text);
        Wait(4.1f);
        Assert.Equal(2f, scene.path.speed);
        Assert.True(scene.player.activeSelf);
        // The separate Resume handler puts the time scale back to 1, with the menu music set on
        // BG_Source.
        Tap("Resume");
        Assert.Equal(1f, Time.timeScale);
        Assert.Same(scene.sound.menuMusic, scene.sound.BG_Source.clip);
    }

    [Fact]
    public void ClearedObjectivesShowAndSurviveARelaunch()
    {
        Launch();
        Play();
        // Crossing 500 m clears objective 0 and shows its toggle with the label "500 Distance".
        scene.scoreManager._DistanceCovered = 499;
        Wait(0.2f);
        Assert.True(scene.objectives._ListOfObjectives[0].isOn);
        Assert.True(scene.objectives.showUpToggle[0].gameObject.activeSelf);
        Assert.Equal("500 Distance", scene.objectives.showUpToggle[0].GetComponentInChildren<UnityEngine.UI.Text>().text);
        Die();
        // The scene is unloaded and launched again inside one test, and PlayerPrefs are cleared
        // only in the constructor and Dispose, so this shows that the cleared objective is stored
        // and objective 1 is not.
        Engine.Unload();
        Launch();
        Assert.True(scene.objectives._ListOfObjectives[0].isOn);
        Assert.False(scene.objectives._ListOfObjectives[1].isOn);
    }

    [Fact]
    public void UpgradeStoreBuysUpgradesAndOpensTheCoinStoreWhenShort()
    {
        // 1000 coins buy the magnet for 700, leaving 300; the next magnet price becomes 1500, the
        // bar 0.17 and MagnetTime 13, and two of these are checked in PlayerPrefs.
        PlayerPrefs.SetInt("TotalCoins", 1000);
        Launch();
        Tap("BuyMagnet");
        Assert.Equal(300, DataManager.data.TotalCoins);
        Assert.Equal("1500", scene.store.magnetPowerUpBuyCoinsText.text);
        Assert.Equal(0.17f, scene.store.MagnetBar.fillAmount);
        Assert.Equal(13f, PlayerPrefs.GetFloat("MagnetTime"));
        Assert.Equal(1500, PlayerPrefs.GetInt("ValidCoinsToBuyMagnet"));
        // 300 coins cannot buy the shield, so the coin store opens with an interstitial, and it is
        // expected to be closed again after 0.5 s.
        Tap("BuyShield");
        Assert.True(_GameManager.Instance._Store.activeSelf);
        Assert.Contains("interstitial 4", Printed);
        Wait(0.5f);
        Assert.False(_GameManager.Instance._Store.activeSelf);
        // AllUpgrades fills the shield bar to 1 with 28 s and a price of 30000 and sets
        // RemoveAdds, while the coin total stays at 300.
        Tap("AllUpgrades");
        Assert.Equal(1f, scene.store.ShieldBar.fillAmount);
        Assert.Equal(28f, scene.store._ShieldTime);
        Assert.Equal("30000", scene.store.shieldPowerUpBuyCoinsText.text);
        Assert.Equal(1, DataManager.data.RemoveAdds);
        Assert.Equal(300, DataManager.data.TotalCoins);
    }

    [Fact]
    public void SoundToggleAndSettingsButtonsSlide()
    {
        Launch();
        // The menu music is playing on launch, and two Sound taps turn it off and back on.
        Assert.Contains("[Audio] Music plays MenuMusic", Printed);
        Tap("Sound");
        Assert.False(scene.sound.BG_Source.isPlaying);
        Tap("Sound");
        // Each SettingsButtonOnPress moves this button between its to and from positions, and
        // SetIDleButton sends it back to from; 0.4 s is allowed for each slide.
        TransitionMove button = _GameManager.Instance.allAnimators[1];
        Tap("SettingsButtonOnPress");
        Wait(0.4f);
        Assert.Equal(button.to.y, button.transform.localPosition.y);
        Tap("SettingsButtonOnPress");
        Wait(0.4f);
        Assert.Equal(button.from.y, button.transform.localPosition.y);
        Tap("SettingsButtonOnPress");
        Wait(0.4f);
        Tap("SetIDleButton");
        Wait(0.4f);
        Assert.Equal(button.from.y, button.transform.localPosition.y);
        Play();
        Assert.True(scene.sound.BG_Source.isPlaying);
        // During a run the Sound button also swaps its sprite between the off and on images.
        Tap("Sound");
        Assert.Same(_GameManager.Instance._SoundOffSprite, _GameManager.Instance._SoundImage.sprite);
        Assert.False(scene.sound.BG_Source.isPlaying);
        Tap("Sound");
        Assert.Same(_GameManager.Instance._SoundOnSprite, _GameManager.Instance._SoundImage.sprite);
        Assert.True(scene.sound.BG_Source.isPlaying);
    }

    [Fact]
    public void RateUsShowsOnEveryFifthPlayPress()
    {
        Launch();
        // Four presses leave the rate-us panel closed; the fifth opens it 0.6 s later.
        for (int i = 0; i < 4; i++)
        {
            Tap("PlayBtnCallBack");
        }
        Wait(0.6f);
        Assert.False(_GameManager.Instance._RateUsPanel.activeSelf);
        Tap("PlayBtnCallBack");
        Wait(0.6f);
        Assert.True(_GameManager.Instance._RateUsPanel.activeSelf);
        Tap("RateUsNoBtnCallBack");
        Assert.False(_GameManager.Instance._RateUsPanel.activeSelf);
        // LikeUs and then RateUsYes close the panel and open the store page, and MoreApps opens
        // the developer page; the opened links are read from what was printed.
        Tap("LikeUsButton");
        Tap("RateUsYesBtnCallBack");
        Assert.False(_GameManager.Instance._RateUsPanel.activeSelf);
        Assert.Contains("open http://play.google.com/store/apps/details?id=", Printed);
        Tap("MoreAppsButton");
        Assert.Contains("apps/developer?id=", Printed);
    }

    [Fact]
    public void BackKeyOpensTheExitPanelOrLeavesTheCoinStore()
    {
        Launch();
        // On the main menu, Escape shows interstitial 0 at once and the exit panel only 1 s later.
        Input.PressKey(KeyCode.Escape);
        Engine.Frame();
        Assert.Contains("interstitial 0 (OnGameExitPanel)", Printed);
        Assert.False(_GameManager.Instance._ExitPanel.activeSelf);
        Wait(1);
        Assert.True(_GameManager.Instance._ExitPanel.activeSelf);
        // With the menu hidden and the coin store open, Escape goes back to the upgrade store
        // instead.
        scene.mainMenu.SetActive(false);
        _GameManager.Instance._Store.SetActive(true);
        Input.PressKey(KeyCode.Escape);
        Engine.Frame();
        Assert.False(_GameManager.Instance._Store.activeSelf);
        Assert.True(_GameManager.Instance._UpgradeStore.activeSelf);
        Tap("GameExit");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void LeaderboardShowsAndTheTestButtonsSignInSubmitAndShow()
    {
        Launch();
        // The leaderboard button shows the best_score board; the four handlers after it sign in,
        // submit and show a score of 500, and show an interstitial.
        Tap("LeaderBoardBtnCallBack");
        Assert.Contains("[GameCenter] leaderboard best_score: best", Printed);
        Tap("OnGPSSignInClicked");
        Tap("OnGPSHighScoreClicked");
        Tap("OnGPSShowScoreClicked");
        Tap("ShowConsoliAds");
        Assert.Contains("signed in", Printed);
        Assert.Contains("leaderboard YOUR_LEADERBOARD_ID: best 500", Printed);
        Assert.Contains("interstitial 0", Printed);
    }

    [Fact]
    public void TutorialHintsShowOnTheFirstRunOnly()
    {
        Launch();
        Play();
        Shield();
        // Hints are expected to change every 2 s from 2.5 s into the run: tilt, slide, jump, then
        // none by 8.5 s, with the tutorial key set to 1.
        Wait(2.5f);
        Assert.Equal("Tilt left and right to steer", scene.hintText.text);
        Assert.True(scene.hintText.gameObject.activeInHierarchy);
        Wait(2);
        Assert.Equal("Tap Slide to slide under", scene.hintText.text);
        Wait(2);
        Assert.Equal("Tap Jump to jump over", scene.hintText.text);
        Wait(2);
        Assert.False(scene.hintText.gameObject.activeInHierarchy);
        Assert.Equal(1, PlayerPrefs.GetInt(_GameManager.Tutorial_key_Prefs));
        // The shield is switched off so the fire ends the run; after Retry no hint appears within
        // 7 s because the key is saved.
        _GameManager.Instance.shieldPrefab.SetActive(false);
        Die();
        Wait(1.1f);
        Tap("Retry");
        Shield();
        Wait(7);
        Assert.False(scene.hintText.gameObject.activeInHierarchy);
    }

    [Fact]
    public void TheSceneFadeRunsOnceThenRemovesItself()
    {
        Launch();
        UnityEngine.UI.Image image = scene.fade.GetComponent<UnityEngine.UI.Image>();
        Wait(0.5f);
        // Halfway through, the alpha is near 0.5; by 1.1 s it is 0, the fade component has been
        // destroyed and compares equal to null, and its object is switched off.
        Assert.InRange(image.color.a, 0.4f, 0.6f);
        Wait(0.6f);
        Assert.Equal(0f, image.color.a);
        Assert.True(scene.fade == null);
        Assert.False(image.gameObject.activeSelf);
    }

    [Fact]
    public void DataManagerSettingsAreSaved()
    {
        Launch();
        _DataManager data = _DataManager.Instance;
        data.LevelsUnlocked = 3;
        // LevelsUnlocked only rises: setting 2 after 3 keeps 3.
        data.LevelsUnlocked = 2;
        Assert.Equal(3, data.LevelsUnlocked);
        // Coins writes through to DataManager's TotalCoins, and the boosters and bonus flags are
        // kept separately, one per name or index.
        data.Coins = 70;
        Assert.Equal(70, DataManager.data.TotalCoins);
        data.UseShieldBooster = true;
        Assert.True(data.UseShieldBooster);
        Assert.False(data.UseTimeBooster);
        data.SET_BONUS_SHOWN(3);
        Assert.True(data.IS_BONUS_SHOWN(3));
        Assert.False(data.IS_BONUS_SHOWN(4));
    }

    [Fact]
    public void TheCharacterControllerPlayerTiltsFallsAndChangesSpeed()
    {
        Launch();
        // This runner moves without Play: tilt pushes it right and gravity pulls it down.
        Vector3 start = scene.runner.transform.position;
        Input.acceleration = new Vector3(1, 0, -1);
        Wait(1);
        Assert.True(scene.runner.transform.position.x > start.x);
        // Gravity builds up the fall speed: about 10 units in the first second.
        Assert.True(scene.runner.transform.position.y < start.y - 5);
        float y = scene.runner.transform.position.y;
        // A jump raises y at once and sets the Jump flag, which clears within 0.2 s.
        Tap("_PlayerMovement.Jump");
        Assert.True(scene.runner.transform.position.y > y);
        Assert.True(scene.runner.GetComponent<Animator>().GetBool("Jump"));
        Wait(0.2f);
        Assert.False(scene.runner.GetComponent<Animator>().GetBool("Jump"));
        // SpeedUp sets 35 and NormalSpeed half that, 17.5; Reset restores a forward speed of 40
        // and a jump speed of 1000.
        Tap("SpeedUp");
        Assert.Equal(35f, scene.runner.forwardSpeed);
        Tap("NormalSpeed");
        Assert.Equal(17.5f, scene.runner.forwardSpeed);
        Tap("_PlayerMovement.Reset");
        Assert.Equal(40f, scene.runner.forwardSpeed);
        Assert.Equal(1000f, scene.runner.jumpSpeed);
    }

    [Fact]
    public void RightClickSavesNumberedScreenshotsAndGizmosDraw()
    {
        Launch();
        // Each right click saves a screenshot under the next number, 0 then 1, at a scale of 6.
        Input.PressMouseButton(1);
        Engine.Frame();
        Input.PressMouseButton(1);
        Engine.Frame();
        Assert.Contains("ScreenShot0.png at 6x", Printed);
        Assert.Contains("ScreenShot1.png at 6x", Printed);
        Engine.DrawGizmos();
        Assert.Contains("[Gizmos] sphere at (0.00, 0.00, 0.00) radius 0.01 RGBA(1.000, 0.000, 0.000, 1.000)", Printed);
        Assert.Contains("[Gizmos] wire cube at (0.00, 0.00, 40.00) size (1.00, 1.00, 1.00)", Printed);
    }

    [Fact]
    public void TheEventManagerIsOneInstanceAndItsEventsNeedNoListener()
    {
        Launch();
        _EventManager first = _EventManager.Instance;
        Assert.True(first != null);
        // A second _EventManager is destroyed within one frame, so it compares equal to null and
        // Instance still holds the first.
        _EventManager second = new GameObject("Second").AddComponent<_EventManager>();
        Engine.Frame();
        Assert.True(second == null);
        Assert.Same(first, _EventManager.Instance);
        // Raising events that have no listeners must not throw.
        _EventManager.OnGamePaused(true);
        _EventManager.OnLevelPassed();
        // After unloading and launching again, a new instance takes the place of the first one.
        Engine.Unload();
        Launch();
        Assert.NotSame(first, _EventManager.Instance);
        Assert.True(_EventManager.Instance != null);
    }
}
