// Stand-in for the Google Analytics plug-in, which cannot be had here: prints what it would send.
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour
{
    public void LogScreen(string title)
    {
        print("[Analytics] screen " + title);
    }

    public void StartSession()
    {
        print("[Analytics] session start");
    }
}
