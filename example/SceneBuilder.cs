// The scene as Unity would load it: every object the game's scripts need, with the references the
// inspector would set. Art is blank placeholders. The start and the tests both build it here.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using VacuumShaders.CurvedWorld;
using VacuumShaders.CurveShaders.CurvedWorld;

/// <summary>
/// Creates the GameObjects and components the game's scripts expect, then sets their public fields
/// as a loaded scene would, so managers reach their panels, labels, prefabs and each other. The
/// constructor works in order: canvas and panels, the fade, the player and its walls, the runner,
/// manager and sound objects, labels per screen, prefabs, path chunks and the obstacle spawner, and
/// last the extra button actions. Program reads the public fields to print the screen and calls Tap
/// to press buttons. Tap first calls a matching public handler on a MonoBehaviour, then the action
/// stored in wiring under the same name.
/// </summary>
public class SceneBuilder
{
    /// <summary>
    /// Every public field is assigned once in the constructor and read by Program to print the
    /// screen.
    /// </summary>
    public readonly _GameManager gameManager;
    public readonly _ScoreManager scoreManager;
    public readonly ObjectiveManager objectives;
    public readonly _StoreManagers store;
    public readonly _SoundManager sound;
    public readonly PathManager path;
    public readonly CurvedWorld_Controller curvedWorld;
    public readonly _PlayerMovement runner;
    public readonly ObjectHandler handler;
    public readonly TransitionAlpha fade;
    /// <summary>
    /// Show finds panels as the canvas's direct children. MainMenu and Fade start active, while
    /// every panel made through Panel or Message starts hidden.
    /// </summary>
    public readonly GameObject canvas, mainMenu, hud, pauseMenu, player;
    public readonly GameObject coinPrefab, firePrefab, bridge;
    /// <summary>
    /// There is one prefab per power-up, keyed by its tag; Chunk copies the values into each path
    /// chunk.
    /// </summary>
    public readonly Dictionary<string, GameObject> powerUps = new Dictionary<string, GameObject>();
    public readonly Text timerText, hintText;

    // What a button does beside its handler, as the scene wires it.
    readonly Dictionary<string, Action> wiring = new Dictionary<string, Action>();

    public SceneBuilder()
    {
        canvas = Make("Canvas");
        canvas.AddComponent<Canvas>();
        mainMenu = Make("MainMenu", canvas);
        Image moreGames = mainMenu.AddComponent<Image>();
        GameObject stats = Make("Stats", mainMenu);
        GameObject objectiveList = Make("Objectives", mainMenu);
        GameObject settings = Make("Settings", mainMenu);
        hud = Panel("Hud");
        GameObject gameOver = Panel("GameOver");
        Make("Background", gameOver).AddComponent<Image>();
        GameObject saveMe = Make("SaveMe", gameOver);
        GameObject scorePanel = Make("Score", gameOver);
        pauseMenu = Panel("Pause");
        GameObject objectiveCleared = Message("ObjectiveCleared", "Objective cleared!");
        GameObject upgradeStore = Panel("UpgradeStore");
        GameObject coinStore = Panel("CoinStore");
        // The coin store panel carries both Store and StoreManager, and StoreManager is given both
        // the upgrade and the coin store panels.
        coinStore.AddComponent<Store>();
        StoreManager storeButtons = coinStore.AddComponent<StoreManager>();
        storeButtons.upgrades = upgradeStore;
        storeButtons.store = coinStore;

        GameObject fadePanel = Make("Fade", canvas);
        fadePanel.AddComponent<Image>();
        // The fade panel starts active and fades alpha from 1 to 0. Its completeAction then
        // deactivates the panel, so it drops out of Show's panel list.
        fade = fadePanel.AddComponent<TransitionAlpha>();
        fade.from = 1;
        fade.to = 0;
        fade.completeAction.AddListener(() => fadePanel.SetActive(false));

        // The checkpoint and the player share one start position, (0, -8.8, -3.2). The player
        // starts inactive, so Show prints no player line until the game activates it.
        Transform checkPoint = Make("CheckPoint", null, 0, -8.8f, -3.2f).transform;
        player = Make("Player", null, 0, -8.8f, -3.2f);
        player.tag = "Player";
        player.SetActive(false);
        Animator animator = player.AddComponent<Animator>();
        player.AddComponent<Rigidbody>();
        // The solid box is 2 high and centred 1 up, so it spans from the player's origin to 2
        // units above it.
        Box(player, false, 1, 2, 1).center = new Vector3(0, 1, 0);
        PlayerMovement movement = player.AddComponent<PlayerMovement>();
        _Player_PickUps pickUps = player.AddComponent<_Player_PickUps>();
        // CoinPicker sits 1 unit above the player's origin, at the centre of its box.
        pickUps._Coin_Picker = Make("CoinPicker", player, 0, 1, 0).transform;
        GameObject shield = Make("Shield", player);
        shield.SetActive(false);
        GameObject magnetWall = Make("MagnetWall", player);
        magnetWall.SetActive(false);
        // Solid walls tagged Wall stand at x -3 and x 3 on either side of the player. The Boundary
        // is a 20 by 20 trigger placed behind the player at z -12.
        Box(Make("LeftWall", null, -3, -8, -3.2f), false, 1, 4, 10).tag = "Wall";
        Box(Make("RightWall", null, 3, -8, -3.2f), false, 1, 4, 10).tag = "Wall";
        Box(Make("Boundary", null, 0, -5, -12), true, 20, 20, 1).tag = "Boundary";

        // The runner is a separate character 50 units to the side, moved by _PlayerMovement with a
        // CharacterController. Show prints it on every screen.
        GameObject runnerObject = Make("RunnerPlayer", null, 50, 0, 0);
        runnerObject.AddComponent<Animator>();
        runnerObject.AddComponent<CharacterController>();
        runner = runnerObject.AddComponent<_PlayerMovement>();
        runner.forwardSpeed = 20;
        runner.jumpSpeed = 10;
        runner.gravity = 20;

        GameObject managers = Make("Managers");
        gameManager = managers.AddComponent<_GameManager>();
        scoreManager = managers.AddComponent<_ScoreManager>();
        objectives = managers.AddComponent<ObjectiveManager>();
        store = managers.AddComponent<_StoreManagers>();
        Timer timer = managers.AddComponent<Timer>();
        TutorialManager tutorial = managers.AddComponent<TutorialManager>();
        managers.AddComponent<_DataManager>();
        managers.AddComponent<LeaderBoardTest>();
        managers.AddComponent<TakingScreenShots>();
        GameObject soundObject = Make("Sound");
        sound = soundObject.AddComponent<_SoundManager>();
        sound.BG_Source = Make("Music", soundObject).AddComponent<AudioSource>();
        sound.SFX_Source = Make("Effects", soundObject).AddComponent<AudioSource>();
        // The menu music is both the stored menu clip and the clip already loaded on the music
        // source.
        sound.menuMusic = sound.BG_Source.clip = Art<AudioClip>("MenuMusic");
        sound.gameplayMusic = Art<AudioClip>("GameplayMusic");
        sound.buttonClick = Art<AudioClip>("ButtonClick");
        sound.tick = Art<AudioClip>("Tick");
        sound.jump = Art<AudioClip>("Jump");
        sound.slide = Art<AudioClip>("Slide");
        Make("EventManager").AddComponent<_EventManager>();
        GameObject world = Make("World");
        world.AddComponent<PathTurn>();
        curvedWorld = world.AddComponent<CurvedWorld_Controller>();
        GoogleAnalyticsV4 analytics = Make("GoogleAnalytics").AddComponent<GoogleAnalyticsV4>();
        Make("COM").AddComponent<Gizmo>();
        // The marker sits at z 40, the same distance at which Show's Ahead list stops.
        Make("SpawnMarker", null, 0, 0, 40).AddComponent<Gizmo>();

        // Main menu and stats.
        scoreManager.mainMenuTextCoins = Label(mainMenu, "Coins");
        scoreManager.mainMenuHighScoreText = Label(mainMenu, "BestScore");
        scoreManager.Total_Coins = Label(stats, "LifetimeCoins");
        scoreManager.Total_GamesPlayed = Label(stats, "GamesPlayed");
        scoreManager.TotalDistanceCovered = Label(stats, "TotalDistance");
        scoreManager.HighestScoreText = Label(stats, "HighestScore");
        scoreManager.BestDistanceText = Label(stats, "BestDistance");
        scoreManager.highestCoinsText = Label(stats, "HighestCoins");
        // The 24 objective toggles, Objective0 to Objective23, are added to the list in index
        // order.
        for (int i = 0; i < 24; i++)
        {
            objectives._ListOfObjectives.Add(Make("Objective" + i, objectiveList).AddComponent<Toggle>());
        }
        // Objectives cleared during the run show on the hud.
        objectives.showUpToggle = new Toggle[3];
        // These are three hidden hud slots, each a toggle with an Objective label, reached by
        // index through showUpToggle.
        for (int i = 0; i < 3; i++)
        {
            GameObject slot = Make("Cleared" + i, hud);
            objectives.showUpToggle[i] = slot.AddComponent<Toggle>();
            Label(slot, "Objective");
            slot.SetActive(false);
        }
        var settingsButtons = new List<TransitionMove>();
        foreach (string name in new[] { "SoundButton", "RateButton", "MoreAppsButton" })
        {
            TransitionMove move = Make(name, settings).AddComponent<TransitionMove>();
            // Count is read before Add, so the three buttons move to y -80, -160 and -240.
            move.to = new Vector3(0, -80 * (settingsButtons.Count + 1), 0);
            move.duration = 0.3f;
            settingsButtons.Add(move);
        }
        gameManager.allAnimators = settingsButtons.ToArray();
        // The sound button's Image starts showing the SoundOn sprite.
        gameManager._SoundImage = settingsButtons[0].gameObject.AddComponent<Image>();
        gameManager._SoundOnSprite = gameManager._SoundImage.sprite = Art<Sprite>("SoundOn");
        gameManager._SoundOffSprite = Art<Sprite>("SoundOff");

        // Hud.
        timer.hud = hud.AddComponent<CanvasGroup>();
        scoreManager.ScoreTextHud = Label(hud, "Score", "0");
        scoreManager.CoinsTextHud = Label(hud, "Coins", "0");
        scoreManager.DistanceTextHud = Label(hud, "Distance", "0 m");
        timerText = timer.timerText = Label(hud, "Countdown");
        // The countdown label starts hidden, and Timer and PlayerMovement hold this same Text.
        timerText.gameObject.SetActive(false);
        // The pop-up anchors are In at (0, 200) and Out 600 units further left. The distance
        // pop-up starts parked at the Out position.
        scoreManager._InPanel = Make("PopUpIn", hud, 0, 200, 0).transform;
        scoreManager._OutPanel = Make("PopUpOut", hud, -600, 200, 0).transform;
        scoreManager.DistancePopUp = Label(hud, "DistancePopUp");
        scoreManager.DistancePopUp.transform.position = scoreManager._OutPanel.position;
        scoreManager.BestScoreText = Label(hud, "NewBestScore", "New best score!");
        GameObject magnetBar = Make("MagnetBar", hud);
        magnetBar.AddComponent<Image>();
        magnetBar.SetActive(false);
        tutorial.hintPanel = Make("TutorialHint", hud);
        hintText = tutorial.hintText = Label(tutorial.hintPanel, "Hint");
        // The hint panel starts hidden; TutorialManager activates it only while its tutorial flag
        // is on.
        tutorial.hintPanel.SetActive(false);

        // Game over: the save-me countdown, then the score panel.
        scoreManager.gameOverCountDownText = Label(saveMe, "CountDown");
        scoreManager.gameOver_CountDownPanel_Coins_Text = Label(saveMe, "ContinueCost");
        scoreManager.scoreText_GO = Label(scorePanel, "Score");
        scoreManager.Distancetext_GO = Label(scorePanel, "Distance");
        scoreManager.Coins_Text_GO = Label(scorePanel, "Coins");
        scoreManager.HighScoreGO = Label(scorePanel, "BestScore");
        GameObject x2Coins = Make("X2Coins", scorePanel);
        Label(x2Coins, "Button", "x2 coins");
        // The x2 coins button starts hidden inside the score panel.
        x2Coins.SetActive(false);

        // Upgrade store: bars start empty and the price ladder starts at 700.
        scoreManager.total_Coins_Text_MainMenu = Label(upgradeStore, "TotalCoins");
        store.MagnetBar = Bar(upgradeStore, "MagnetBar");
        store.ShieldBar = Bar(upgradeStore, "ShieldBar");
        store.fireBar = Bar(upgradeStore, "BoosterBar");
        store.DoubleCoinsBar = Bar(upgradeStore, "DoubleCoinsBar");
        store.magnetPowerUpBuyCoinsText = Label(upgradeStore, "MagnetPrice", "700");
        store.shieldPowerUpBuyCoinsText = Label(upgradeStore, "ShieldPrice", "700");
        store.speedPowerUpBuyCoinsText = Label(upgradeStore, "BoosterPrice", "700");
        store.doubleCoinsPowerUpBuyCoinsText = Label(upgradeStore, "DoubleCoinsPrice", "700");
        // The four stored prices equal the 700 shown in the four price labels above.
        store.validBuyMagnetCoins = store.validBuyShieldCoins = store.validBuyFireEmojiCoins = store.validBuyDoubleCoinsDis = 700;
        store._Store = coinStore;
        store._UpgradeStore = upgradeStore;

        // gameManager is given the same panel objects that ScoreManager and the stores hold, so a
        // change by either side shows in both.
        gameManager._MainMenu = mainMenu;
        gameManager._HudMenu = hud;
        gameManager._GameOver = gameOver;
        gameManager.gameOverCountDownPanel = saveMe;
        gameManager.gameOverScorePanel = scorePanel;
        gameManager.x2CoinsBtn = x2Coins;
        gameManager._PauseMenu = pauseMenu;
        gameManager._ShowObjPanel = objectiveCleared;
        gameManager._Store = coinStore;
        gameManager._UpgradeStore = upgradeStore;
        // Each message panel is created hidden and holds one fixed Message text.
        gameManager._RateUsPanel = Message("RateUs", "Enjoying the game? Rate us!");
        gameManager._ExitPanel = Message("Exit", "Quit the game?");
        gameManager.notEnoughCoinsPanel = Message("NotEnoughCoins", "Not enough coins");
        gameManager.adNotAvailablePanel = Message("AdNotAvailable", "No ad available, try later");
        gameManager.player = player;
        gameManager._CheckPoint = checkPoint;
        gameManager.mainCanvas = canvas.GetComponent<Canvas>();
        gameManager.playerAnimations = animator;
        gameManager.PlayerInput = movement;
        gameManager.googleanalytic = analytics;
        gameManager.shieldPrefab = shield;
        gameManager.magnetBar = magnetBar;
        gameManager.MagnetWall = magnetWall;
        gameManager.saveMeBG = Art<Sprite>("SaveMeBackground");
        gameManager.gameOverBG = Art<Sprite>("GameOverBackground");
        movement.TimerText = timerText;
        timer.Player = player;
        timer.moreGamesBtn = moreGames;
        timer.moreGamesImage1 = Art<Sprite>("MoreGames1");
        timer.moreGamesImage2 = Art<Sprite>("MoreGames2");

        // Prefabs: coin rows, power-ups, path chunks and ObjectHandler's obstacles.
        coinPrefab = Pickup("Coin", "coin");
        coinPrefab.AddComponent<RotateScript>();
        coinPrefab.AddComponent<coinScript>();
        // There are two rows of five coins, one at x 0 and one at x -1.5. They are built before
        // Chunk so each chunk can reference them.
        GameObject[] coinRows = { CoinRow("CoinRow", 0), CoinRow("LeftCoinRow", -1.5f) };
        // Each power-up prefab's tag equals its key, and these are tags _Player_PickUps checks.
        foreach (string tag in new[] { "Magnet", "Shield", "Booster", "DoubleCoins", "RedDiamond" })
        {
            powerUps[tag] = Pickup(tag, tag);
            powerUps[tag].AddComponent<_PowerUpsManager>();
        }
        path = Make("PathManager").AddComponent<PathManager>();
        // Chunks are built only after powerUps is filled, because Chunk copies its values.
        GameObject chunk = Chunk("Chunk", coinRows);
        GameObject initial = Chunk("InitialChunk", coinRows);
        // The initial chunk gets tag "1" and children that the plain chunk lacks.
        initial.tag = "1";
        string[] hints = { "Untagged", "Slide", "Jump", "5" };
        // Four trigger hints sit at z 20, 40, 60 and 80, each tagged from hints and carrying
        // _Utility. For example, i = 2 gives z 60 with tag Jump.
        for (int i = 0; i < hints.Length; i++)
        {
            GameObject hint = Make("Hint" + i, initial, 0, 0.2f, 20 + 20 * i);
            hint.tag = hints[i];
            hint.AddComponent<_Utility>();
            Box(hint, true, 6, 4, 1);
        }
        // The bridge sits at z 100 of the initial chunk, with an Animator and a Drop trigger child
        // that runs Object_Droping.
        bridge = Make("Bridge", initial, 0, 0.2f, 100);
        bridge.AddComponent<Animator>();
        GameObject drop = Make("Drop", bridge);
        drop.AddComponent<Object_Droping>();
        Box(drop, true, 6, 4, 1);
        path.initial_Chunk = initial;
        // The initial chunk comes first, followed by the plain chunk referenced twice.
        path.chunks = new[] { initial, chunk, chunk };

        handler = Make("ObjectHandler").AddComponent<ObjectHandler>();
        firePrefab = Obstacle("Fire");
        firePrefab.AddComponent<LavaBallRotation>();
        GameObject handlerCoin = Pickup("HandlerCoin", "coin");
        // The handler coin's box is lowered to y -8.5, close to the obstacles' -7.8.
        handlerCoin.GetComponent<Collider>().center = new Vector3(0, -8.5f, 0);
        handlerCoin.AddComponent<RotateScript>();
        handlerCoin.AddComponent<ObjectScripts>();
        // ObjectHandler spawns from three fire obstacles and one coin.
        handler.objectsToSpwn = new[] { firePrefab, Obstacle("LFire"), Obstacle("RFire"), handlerCoin };
        handler.spwningTime = 3;
        handler.minRange = 40;
        handler.maxRange = 80;

        // Scene actions run after any matching handler in Tap. PlayGame, for example, hides the
        // main menu and shows the hud whatever the handler did.
        wiring["PlayGame"] = () => { mainMenu.SetActive(false); hud.SetActive(true); };
        wiring["PauseGame"] = () => pauseMenu.SetActive(true);
        wiring["ResumeGame"] = () => pauseMenu.SetActive(false);
        wiring["ReturnToMainMenu"] = () => pauseMenu.SetActive(false);
        // Resume closes both store panels and returns to the main menu.
        wiring["Resume"] = () => { upgradeStore.SetActive(false); coinStore.SetActive(false); mainMenu.SetActive(true); };
        // Buttons the scene wires to panels alone.
        wiring["Upgrades"] = () => { mainMenu.SetActive(false); upgradeStore.SetActive(true); };
        // Close hides all three of these message panels at once, whichever one is open.
        wiring["Close"] = () => { gameManager.notEnoughCoinsPanel.SetActive(false); gameManager._ExitPanel.SetActive(false); objectiveCleared.SetActive(false); };
    }

    /// <summary>
    /// Presses the button wired to a public handler, "Method" or "Class.Method", then does what
    /// else the scene wires to it; like Unity, a handler on an inactive object runs too.
    /// </summary>
    public void Tap(string handler)
    {
        // The last dot-separated part is the method name. With two parts, the first must equal the
        // component's runtime type name, as in "_GameManager.PlayGame".
        string[] part = handler.Split('.');
        MethodInfo method = null;
        // Inactive objects are searched too. Only the first component in FindObjectsOfType order
        // that has a public parameterless instance method of that name, declared in _GameManager's
        // assembly, is invoked.
        foreach (MonoBehaviour target in UnityEngine.Object.FindObjectsOfType<MonoBehaviour>(true))
        {
            method = target.GetType().GetMethod(part[part.Length - 1], BindingFlags.Public | BindingFlags.Instance, Type.EmptyTypes);
            if (method != null && method.DeclaringType.Assembly == typeof(_GameManager).Assembly && (part.Length == 1 || part[0] == target.GetType().Name))
            {
                method.Invoke(target, null);
                break;
            }
            // Resetting here leaves method non-null after the loop only when a handler ran.
            method = null;
        }
        // wiring is keyed by the exact argument, so "Class.Method" finds no entry even where
        // "Method" alone would.
        wiring.TryGetValue(handler, out Action action);
        if (method == null && action == null)
        {
            // With neither a handler nor wiring, no frame runs, and Program prints this message
            // and then an unchanged screen.
            throw new ArgumentException("no button is wired to " + handler);
        }
        // The scene action runs after the handler, so it has the last say on any panel both of
        // them set.
        action?.Invoke();
    }

    static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
    {
        // The object is parented first and then given its local position, so x, y and z are
        // relative to the parent, or world coordinates when parent is null.
        var go = new GameObject(name);
        go.transform.SetParent(parent?.transform);
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    /// <summary>
    /// A panel hangs directly under the canvas, which is what makes Show print it, and starts
    /// inactive.
    /// </summary>
    GameObject Panel(string name)
    {
        GameObject panel = Make(name, canvas);
        panel.SetActive(false);
        return panel;
    }

    GameObject Message(string name, string text)
    {
        GameObject panel = Panel(name);
        Label(panel, "Message", text);
        return panel;
    }

    static Text Label(GameObject parent, string name, string text = "")
    {
        Text label = Make(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static Image Bar(GameObject parent, string name)
    {
        Image bar = Make(name, parent).AddComponent<Image>();
        bar.fillAmount = 0;
        return bar;
    }

    /// <summary>
    /// This is a placeholder asset whose only content is its name, which Show prints for sprites.
    /// </summary>
    static T Art<T>(string name) where T : UnityEngine.Object, new()
    {
        return new T { name = name };
    }

    static Collider Box(GameObject go, bool trigger, float x, float y, float z)
    {
        // This adds the collider, sets its trigger flag and full size, and returns it so callers
        // can set its center.
        Collider box = go.AddComponent<Collider>();
        box.isTrigger = trigger;
        box.size = new Vector3(x, y, z);
        return box;
    }

    static GameObject Prefab(string name)
    {
        GameObject prefab = Make(name);
        // The prefab is registered with Engine.Prefab before being returned; copies of it come
        // from UnityEngine.Object.Instantiate.
        Engine.Prefab(prefab);
        return prefab;
    }

    static GameObject Pickup(string name, string tag)
    {
        GameObject pickup = Prefab(name);
        pickup.tag = tag;
        Box(pickup, true, 1, 1, 1);
        return pickup;
    }

    GameObject CoinRow(string name, float x)
    {
        GameObject row = Prefab(name);
        // Five coins are placed at local z 0, 3, 6, 9 and 12, all at the row's x.
        for (int i = 0; i < 5; i++)
        {
            Instantiate(coinPrefab, row, x, 0, 3 * i);
        }
        return row;
    }

    // A path chunk at y -9: coins 30 ahead of its start, power-ups 70 ahead, left or right.
    GameObject Chunk(string name, GameObject[] coinRows)
    {
        GameObject chunk = Prefab(name);
        Path_Chunk script = chunk.AddComponent<Path_Chunk>();
        script.coins = coinRows;
        script.Coinspawner = Make("CoinSpawner", chunk, 0, 0.2f, 30).transform;
        script.PowerUpSpawnPos = new[] { Make("PowerUpLeft", chunk, -1.5f, 0.2f, 70), Make("PowerUpRight", chunk, 1.5f, 0.2f, 70) };
        // The power-up prefabs are copied in the dictionary's enumeration order.
        script.powerUps = new List<GameObject>(powerUps.Values).ToArray();
        return chunk;
    }

    // ObjectHandler places obstacles at height 0; their box is lowered onto the running player.
    GameObject Obstacle(string tag)
    {
        GameObject obstacle = Prefab(tag);
        obstacle.tag = tag;
        Box(obstacle, true, 1, 2, 1).center = new Vector3(0, -7.8f, 0);
        obstacle.AddComponent<ObjectScripts>();
        obstacle.AddComponent<SetTrigger>();
        return obstacle;
    }

    static void Instantiate(GameObject prefab, GameObject parent, float x, float y, float z)
    {
        // The copy is parented to the row or chunk, then placed by local position.
        GameObject copy = UnityEngine.Object.Instantiate(prefab);
        copy.transform.SetParent(parent.transform);
        copy.transform.localPosition = new Vector3(x, y, z);
    }
}
