using System;
using System.IO;
using UnityEngine;
using Xunit;

// The game uses statics, as Unity games do: test classes never run in parallel.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Builds the scene with the start's builder, loads it, and plays it as a player would: taps,
/// tilt, keys and waiting. PlayerPrefs are reset and the scene unloaded around each test; what
/// the stand-ins print is kept in `output`.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected SceneBuilder scene;
    protected readonly StringWriter output = new StringWriter();
    readonly TextWriter console = Console.Out;

    protected GameTest()
    {
        PlayerPrefs.DeleteAll();
        ConsoliAds.rewardedVideoAvailable = true;
        Console.SetOut(output);
    }

    public void Dispose()
    {
        Engine.Unload();
        PlayerPrefs.DeleteAll();
        Console.SetOut(console);
    }

    // `arrange` changes the built scene before it loads, as the inspector would.
    protected void Launch(Action arrange = null)
    {
        scene = new SceneBuilder();
        arrange?.Invoke();
        Engine.Load();
        Engine.Frame();
    }

    protected void Tap(string handler)
    {
        scene.Tap(handler);
        Engine.Frame();
    }

    protected static void Wait(float seconds)
    {
        Engine.Run(seconds);
    }

    // Play, then wait out the countdown until steering unlocks.
    protected void Play()
    {
        Tap("PlayGame");
        Wait(4.7f);
    }

    // A copy of the prefab lands with its box on the player's for one frame.
    protected GameObject Touch(GameObject prefab)
    {
        GameObject thing = UnityEngine.Object.Instantiate(prefab);
        thing.transform.position = scene.player.transform.position + scene.player.GetComponent<Collider>().center - thing.GetComponent<Collider>().center;
        Engine.Frame();
        return thing;
    }

    protected void Die()
    {
        Touch(scene.firePrefab);
    }

    // The shield keeps the random obstacles from ending a long run.
    protected static void Shield()
    {
        _GameManager.Instance.shieldPrefab.SetActive(true);
    }

    protected string Printed => output.ToString();
}
