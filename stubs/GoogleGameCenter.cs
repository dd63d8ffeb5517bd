// Stand-in for the Google Play Games sign-in and leaderboard service, which cannot be had here:
// no server; the boards are kept in memory, best score per board, and showing one prints it.
using System;
using System.Collections.Generic;

public class GoogleGameCenter
{
    // The game's own board.
    public const string BestScoreBoard = "best_score";
    public static GoogleGameCenter Instance = new GoogleGameCenter();
    static readonly Dictionary<string, long> boards = new Dictionary<string, long>();

    public static void beginSignIn()
    {
        Console.WriteLine("[GameCenter] signed in");
    }

    public static void SubmitScore(string board, long score)
    {
        boards.TryGetValue(board, out long best);
        boards[board] = Math.Max(best, score);
        Console.WriteLine("[GameCenter] score " + score + " submitted to " + board);
    }

    public static void showLeaderboard(string board)
    {
        boards.TryGetValue(board, out long best);
        Console.WriteLine("[GameCenter] leaderboard " + board + ": best " + best);
    }

    public void OnGPSSubmitScoreClicked()
    {
        SubmitScore(BestScoreBoard, DataManager.data.BestScore);
    }

    public void OnGPSShowScoreClicked()
    {
        showLeaderboard(BestScoreBoard);
    }
}
