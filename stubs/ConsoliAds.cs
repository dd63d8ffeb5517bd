// Stand-in for the ConsoliAds ad network SDK, which cannot be had here: no ad is shown, each request
// is printed, and a rewarded video, when available, completes as a watched one would.
using System;

public class ConsoliAds
{
    public enum Interstitial { OnGameExitPanel, OnPlayButton2nd, OnPlayButton, OnResumePanel, OnRestartPanel }
    public enum Rewarded { OnYesButton, Rewarded3rd }

    public static ConsoliAds Instance = new ConsoliAds();
    public static event Action onRewardedVideoAdCompletedEvent;
    // Whether a rewarded video is ready; a test may set it false.
    public static bool rewardedVideoAvailable = true;

    public void ShowInterstitial(int placement)
    {
        Console.WriteLine("[ConsoliAds] interstitial " + placement + " (" + (Interstitial)placement + ")");
    }

    public bool IsRewardedVideoAvailable(int placement) => rewardedVideoAvailable;

    public void ShowRewardedVideo(int placement)
    {
        Console.WriteLine("[ConsoliAds] rewarded video " + placement + " (" + (Rewarded)placement + ") watched");
        onRewardedVideoAdCompletedEvent?.Invoke();
    }
}
