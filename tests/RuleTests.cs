/*
 * Tests drive the game through the inherited Launch, Play, Tap, Touch, Die and Wait helpers and
 * read state from scene, DataManager and _GameManager. They cover the fire emoji store price
 * ladder and its survival across a relaunch, objective matching and the three display slots, the
 * game-over countdown, chunk recycling and the speed cap, easing results, alpha tween modes, and
 * power-up durations after upgrades.
 */
using UnityEngine;
using VacuumShaders.CurvedWorld;
using Xunit;

/// <summary>
/// The rules and branches the jobs rest on.
/// </summary>
public class RuleTests : GameTest
{
    [Fact]
    public void StorePricesClimbTheLadderUntilTheBarIsFull()
    {
        PlayerPrefs.SetInt("TotalCoins", 100000);
        Launch();
        // The loop runs six times. Prices paid are 700, 1500, 5000, 10000, 20000 and 30000, so
        // 67200 is spent and coins ends at 32800. After the last buy the next price stays at
        // 30000.
        int coins = 100000, price = 700;
        foreach (int next in new[] { 1500, 5000, 10000, 20000, 30000, 30000 })
        {
            Tap("BuyFireEmoji");
            coins -= price;
            price = next;
            Assert.Equal(coins, DataManager.data.TotalCoins);
            Assert.Equal(next, scene.store.validBuyFireEmojiCoins);
        }
        Assert.Equal(1f, scene.store.fireBar.fillAmount);
        Assert.Equal(28f, scene.store._BoosterTime);
        // With the bar full, another tap charges nothing.
        Tap("BuyFireEmoji");
        Assert.Equal(coins, DataManager.data.TotalCoins);
        // With no coins, a tap leaves the store panel inactive.
        DataManager.data.TotalCoins = 0;
        Tap("BuyFireEmoji");
        Assert.False(_GameManager.Instance._Store.activeSelf);
        // Unloading and launching again shows that price, bar fill and booster time are restored.
        Engine.Unload();
        Launch();
        Assert.Equal(30000, scene.store.validBuyFireEmojiCoins);
        Assert.Equal(1f, scene.store.fireBar.fillAmount);
        Assert.Equal(28f, scene.store._BoosterTime);
    }

    [Fact]
    public void ObjectivesMatchExactlyAndShowInThreeSlots()
    {
        Launch();
        Play();
        Touch(scene.powerUps["Magnet"]);
        Touch(scene.powerUps["RedDiamond"]);
        // One Magnet and one RedDiamond are not enough; the second pair turns toggles 7 and 8 on.
        Assert.False(scene.objectives.isObjectiveClear);
        Touch(scene.powerUps["Magnet"]);
        Touch(scene.powerUps["RedDiamond"]);
        Assert.True(scene.objectives._ListOfObjectives[7].isOn);
        Assert.True(scene.objectives._ListOfObjectives[8].isOn);
        Assert.True(scene.objectives.isObjectiveClear);
        scene.objectives.UpdateObjective(499, "Coins");
        scene.objectives.UpdateObjective(2, "Magnets");
        scene.objectives.UpdateObjective(5, "Magnets");
        // The third slot shows the 5 Magnets objective just reached. The 7 Magnets update then
        // moves 2 Magnets into the first slot.
        Assert.Equal("5 Magnets", Slot(2));
        Assert.True(scene.objectives._ListOfObjectives[12].isOn);
        scene.objectives.UpdateObjective(7, "Magnets");
        Assert.True(scene.objectives._ListOfObjectives[18].isOn);
        Assert.Equal("2 Magnets", Slot(0));
        scene.objectives.UpdateObjective(10, "Magnets");
        Assert.Equal("2 RedDiamonds", Slot(1));
        Assert.Equal("10 Magnets", Slot(0));
        // The five toggles that are on include 7, 8, 12 and 18.
        Assert.Equal(5, scene.objectives._ListOfObjectives.FindAll(t => t.isOn).Count);
    }

    /// <summary>
    /// Reads the Text label under the showUpToggle at the given slot.
    /// </summary>
    string Slot(int index) => scene.objectives.showUpToggle[index].GetComponentInChildren<UnityEngine.UI.Text>().text;

    [Fact]
    public void CountDownStopsAtZeroOnlyWhenAnObjectiveWasCleared()
    {
        Launch();
        Play();
        Die();
        Wait(7.1f);
        // With no objective cleared, the countdown reaches "-1" and the objective panel stays
        // hidden. After two Magnets in the next run, it stops at "0" and the panel shows.
        Assert.Equal("-1", scene.scoreManager.gameOverCountDownText.text);
        Assert.False(_GameManager.Instance._ShowObjPanel.activeSelf);
        Tap("Retry");
        Wait(4.7f);
        Touch(scene.powerUps["Magnet"]);
        Touch(scene.powerUps["Magnet"]);
        Die();
        Wait(7.1f);
        Assert.Equal("0", scene.scoreManager.gameOverCountDownText.text);
        Assert.True(_GameManager.Instance._ShowObjPanel.activeSelf);
    }

    [Fact]
    public void RecycledChunksGoAfterTheLastAndSpeedIsCapped()
    {
        Launch();
        Play();
        Path_Chunk first = scene.path.transform.GetChild(0).GetComponent<Path_Chunk>();
        float lastZ = PathManager.lastChunk.transform.position.z;
        scene.path.DestroyChunk(first);
        // The recycled chunk moves one chunkSize past the old last chunk, compared to three
        // decimals, and becomes the new lastChunk.
        Assert.Equal(lastZ + PathManager.chunkSize, first.transform.position.z, 3);
        Assert.Same(first.gameObject, PathManager.lastChunk);
        for (int i = 0; i < 100; i++)
        {
            scene.path.DestroyChunk(first);
        }
        // After 100 more recycles the speed settles in 2.2 to 2.236 and the animation speed is
        // 1.1. Once distance passes 3000, the band rises to 2.3 to 2.336.
        Assert.InRange(scene.path.speed, 2.2f, 2.236f);
        Assert.Equal(1.1f, PlayerMovement.instance.playerAnimations.speed);
        scene.scoreManager._DistanceCovered = 3001;
        for (int i = 0; i < 100; i++)
        {
            scene.path.DestroyChunk(first);
        }
        Assert.InRange(scene.path.speed, 2.3f, 2.336f);
    }

    [Fact]
    public void EasingCurvesAndUnknownTypes()
    {
        // At half of a duration of 1, going from 1 to 0: Linear gives 0.5, EaseInQuad gives 0.75
        // and EaseOutQuad gives 0.25. An undefined type gives 0.
        Assert.Equal(0.5f, Easing.changeValue(1, 0, 0.5f, 1, EaseType.Linear));
        Assert.Equal(0.75f, Easing.changeValue(1, 0, 0.5f, 1, EaseType.EaseInQuad));
        Assert.Equal(0.25f, Easing.changeValue(1, 0, 0.5f, 1, EaseType.EaseOutQuad));
        Assert.Equal(0f, Easing.changeValue(1, 0, 0.5f, 1, (EaseType)7));
        Vector3 eased = Easing.changeVector3(new Vector3(0, 2, 4), new Vector3(2, 4, 8), 0.5f, 1, EaseType.EaseOutQuad);
        // EaseOutQuad at half time covers 75% of each component, so x goes 0 to 1.5, y 2 to 3.5
        // and z 4 to 7.
        Assert.Equal((1.5f, 3.5f, 7f), (eased.x, eased.y, eased.z));
        Vector2 unknown = Easing.changeVector2(new Vector2(1, 1), new Vector2(3, 3), 0.5f, 1, (EaseType)7);
        // An undefined type gives a zero vector.
        Assert.Equal((0f, 0f), (unknown.x, unknown.y));
    }

    /// <summary>
    /// Builds a GameObject with a CanvasGroup and a TransitionAlpha that can replay, because
    /// oneTime is false.
    /// </summary>
    TransitionAlpha Fade(TweenType type, bool runOnStart)
    {
        var go = new GameObject("Fade");
        go.AddComponent<CanvasGroup>();
        TransitionAlpha fade = go.AddComponent<TransitionAlpha>();
        fade.type = type;
        fade.oneTime = false;
        fade.runOnStart = runOnStart;
        return fade;
    }

    [Fact]
    public void LoopJumpsBackPingPongTurnsAndReverseWaitsForItsDelay()
    {
        Launch();
        CanvasGroup loop = Fade(TweenType.Loop, true).GetComponent<CanvasGroup>();
        CanvasGroup pingPong = Fade(TweenType.PingPong, true).GetComponent<CanvasGroup>();
        TransitionAlpha reverse = Fade(TweenType.Once, false);
        int completed = 0;
        reverse.completeAction.AddListener(() => completed++);
        reverse.delay = 0.5f;
        reverse.playReverse();
        CanvasGroup reversed = reverse.GetComponent<CanvasGroup>();
        TransitionAlpha reverseLoop = Fade(TweenType.Loop, false);
        int loops = 0;
        reverseLoop.completeAction.AddListener(() => loops++);
        reverseLoop.playReverse();
        Wait(0.4f);
        // The 0.5 delay keeps the reversed fade at alpha 1 at 0.4s. By 0.6s it is between 0 and
        // 0.3.
        Assert.Equal(1f, reversed.alpha);
        Wait(0.2f);
        Assert.InRange(reversed.alpha, 0f, 0.3f);
        Wait(0.5f);
        Assert.True(loop.alpha > 0.8f);
        Assert.True(pingPong.alpha < 0.2f);
        Wait(0.6f);
        // At 1.7s the reversed fade is back at 1 with one completion, ping-pong has turned upward
        // past 0.5, and the reverse loop has completed once.
        Assert.Equal(1f, reversed.alpha);
        Assert.Equal(1, completed);
        Assert.True(pingPong.alpha > 0.5f);
        Assert.Equal(1, loops);
    }

    [Fact]
    public void PowerUpDurationsGrowWithStoreUpgrades()
    {
        // 2100 coins pay for one Shield, one Magnet and one fire emoji upgrade.
        PlayerPrefs.SetInt("TotalCoins", 2100);
        Launch();
        Tap("BuyShield");
        Tap("BuyMagnet");
        Tap("BuyFireEmoji");
        Play();
        Touch(scene.powerUps["Shield"]);
        Touch(scene.powerUps["Magnet"]);
        Touch(scene.powerUps["Booster"]);
        Wait(12.8f);
        Assert.True(_GameManager.Instance.shieldPrefab.activeSelf);
        Assert.True(_GameManager.Instance.magnetBar.activeSelf);
        // At 12.8s the shield and magnet are still active and the booster holds path speed at 3.
        // By 13.2s all three have ended and the speed is back near 1.77.
        Assert.Equal(3f, scene.path.speed);
        Wait(0.4f);
        Assert.False(_GameManager.Instance.shieldPrefab.activeSelf);
        Assert.False(_GameManager.Instance.magnetBar.activeSelf);
        Assert.InRange(scene.path.speed, 1.75f, 1.79f);
    }
}
