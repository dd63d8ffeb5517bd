// The start: does Unity's part. It builds the scene, loads it, then reads one command a line and
// prints the screen after each: every active panel with its texts, images and toggles that are on;
// while the player runs, its moves, the path's speed, the bend and what lies ahead; and the runner.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Main and Run form a read-eval-print loop over Engine. Each input line is split into a command
/// word and its argument. Run maps the word to a tap, a simulated input or engine time. Show then
/// prints the scene state from SceneBuilder's public fields. A failing command is caught and
/// reported, and the loop carries on. Quit, end of input or Engine.quit ends the loop, after which
/// Engine.Unload runs.
/// </summary>
static class Program
{
    // The player's animations and the tags of what it can meet on the path.
    static readonly string[] Moves = { "Jump", "Slide", "Die" };
    static readonly string[] Meets = { "Fire", "LFire", "RFire", "coin", "Magnet", "Shield", "Booster", "DoubleCoins", "RedDiamond" };
    const string Help = "commands: tap <Handler> | tilt <x> | back | rightclick | wait <seconds> | gizmos | quit";

    static void Main()
    {
        // The scene is built before Engine.Load, and one Engine.Frame runs before the first Show,
        // so the first screen printed is the state after one frame.
        var scene = new SceneBuilder();
        Engine.Load();
        Engine.Frame();
        Show(scene);
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            // The line splits into at most two parts, so "tap Class.Method" or "wait 1.5" keeps
            // its argument whole. A blank line gives no parts and is skipped without printing a
            // screen.
            string[] word = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
            if (word.Length == 0)
            {
                continue;
            }
            if (Console.IsInputRedirected)
            {
                Console.WriteLine("> " + line.Trim());
            }
            try
            {
                if (word[0] == "quit")
                {
                    break;
                }
                Run(scene, word[0], word.Length > 1 ? word[1] : "");
            }
            catch (Exception e)
            {
                // An ArgumentException, such as an unwired tap, or a FormatException, such as a
                // bad number, prints only its message. Any other exception prints in full with its
                // stack trace.
                Console.WriteLine(e is ArgumentException || e is FormatException ? e.Message : e.ToString());
            }
            Show(scene);
        }
        Engine.Unload();
    }

    static void Run(SceneBuilder scene, string command, string argument)
    {
        // Tap, back and rightclick each advance exactly one frame, so their effect shows in the
        // next Show. Tilt only sets Input.acceleration, so it takes effect in whichever frame a
        // later command runs. Wait hands its seconds to Engine.Run.
        switch (command)
        {
            case "tap":
                scene.Tap(argument);
                Engine.Frame();
                break;
            case "tilt":
                // The device lies face up, tilted sideways by x.
                Input.acceleration = new Vector3(float.Parse(argument, CultureInfo.InvariantCulture), 0, -1);
                break;
            case "back":
                Input.PressKey(KeyCode.Escape);
                Engine.Frame();
                break;
            case "rightclick":
                Input.PressMouseButton(1);
                Engine.Frame();
                break;
            case "wait":
                Engine.Run(float.Parse(argument, CultureInfo.InvariantCulture));
                break;
            case "gizmos":
                Engine.DrawGizmos();
                break;
            default:
                Console.WriteLine(Help);
                break;
        }
    }

    static void Show(SceneBuilder scene)
    {
        foreach (Transform panel in scene.canvas.GetComponentsInChildren<Transform>())
        {
            if (panel.parent == scene.canvas.transform)
            {
                var texts = new List<string>();
                foreach (Text text in panel.GetComponentsInChildren<Text>())
                {
                    texts.Add(text.name + ": " + text.text);
                }
                foreach (Image image in panel.GetComponentsInChildren<Image>())
                {
                    // A sprite name is added only when set, and fill only below 1. For example, an
                    // empty upgrade bar prints "MagnetBar: image fill 0.00", while a full image
                    // prints no fill.
                    texts.Add(image.name + ": image" + (image.sprite != null ? " " + image.sprite.name : "")
                        + (image.fillAmount < 1 ? " fill " + Number(image.fillAmount) : ""));
                }
                foreach (Toggle toggle in panel.GetComponentsInChildren<Toggle>())
                {
                    if (toggle.isOn)
                    {
                        texts.Add(toggle.name + ": on");
                    }
                }
                Console.WriteLine("  [" + panel.name + "] " + string.Join(" | ", texts));
            }
        }
        if (scene.player.activeSelf)
        {
            Vector3 at = scene.player.transform.position;
            Animator animator = scene.player.GetComponent<Animator>();
            string moves = string.Concat(Array.FindAll(Moves, move => animator.GetBool(move)).Select(move => " | " + move));
            Console.WriteLine("  Player at " + at + moves + " | path speed " + Number(scene.path.speed) + " | bend " + Number(scene.curvedWorld._V_CW_Bend_Y));
            // What the player can meet, by the tags _Player_PickUps reads, nearest first.
            var ahead = new List<(float distance, string what)>();
            // This keeps colliders whose tag is in Meets and whose z lies 0 to 40 in front of the
            // player. With the player at z -3.2, a coin at z 30 is 33.20 ahead and listed, while
            // one at z -5 is behind and skipped.
            foreach (Collider thing in UnityEngine.Object.FindObjectsOfType<Collider>())
            {
                float distance = thing.transform.position.z - at.z;
                if (Array.IndexOf(Meets, thing.tag) >= 0 && distance >= 0 && distance <= 40)
                {
                    ahead.Add((distance, thing.tag + " at x " + Number(thing.transform.position.x) + ", " + Number(distance) + " ahead"));
                }
            }
            if (ahead.Count > 0)
            {
                // Tuples sort by distance first, so the nearest comes first; ties are ordered by
                // their text.
                ahead.Sort();
                Console.WriteLine("  Ahead: " + string.Join(" | ", ahead.Select(thing => thing.what)));
            }
        }
        Console.WriteLine("  Runner at " + scene.runner.transform.position + ", forward speed " + Number(scene.runner.forwardSpeed));
    }

    static string Number(float value)
    {
        // The value is formatted with two decimals and a dot whatever the machine's culture, so
        // 0.5 gives "0.50" and 20 gives "20.00".
        return value.ToString("0.00", CultureInfo.InvariantCulture);
    }
}
