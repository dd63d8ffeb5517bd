/*
 * Button handlers that pass straight through to GoogleGameCenter for sign-in, score submission and
 * leaderboard display, plus one ConsoliAds interstitial call.
 */
using UnityEngine;

public class LeaderBoardTest : MonoBehaviour {

    string leaderboadrId = "YOUR_LEADERBOARD_ID";

    public void OnGPSSignInClicked()
    {
        GoogleGameCenter.beginSignIn();

    }


    public void OnGPSHighScoreClicked()
    {
        // Submits a fixed score of 500 to the leaderboard named by leaderboadrId.
        GoogleGameCenter.SubmitScore(leaderboadrId, 500);

    }

    public void OnGPSShowScoreClicked()
    {
        GoogleGameCenter.showLeaderboard(leaderboadrId);

    }

    public void ShowConsoliAds()
    {
        ConsoliAds.Instance.ShowInterstitial(0);
    }

}
