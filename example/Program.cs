// The start: does Unity's part. It builds the scene, loads it, then reads one command a line and
// prints the screen after each: every active panel with its texts, and the player while it runs.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

static class Program
{
    const string Help = "commands: tap <Handler> | tilt <x> | back | rightclick | wait <seconds> | gizmos | quit";

    static void Main()
    {
        var scene = new SceneBuilder();
        Engine.Load();
        Engine.Frame();
        Show(scene);
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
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
                Console.WriteLine(e is ArgumentException || e is FormatException ? e.Message : e.ToString());
            }
            Show(scene);
        }
        Engine.Unload();
    }

    static void Run(SceneBuilder scene, string command, string argument)
    {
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
                Console.WriteLine("  [" + panel.name + "] " + string.Join(" | ", texts));
            }
        }
        if (scene.player.activeSelf)
        {
            Console.WriteLine("  Player at " + scene.player.transform.position);
        }
    }
}
