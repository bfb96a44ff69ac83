using UnityEngine;
using GooglePlayGames;

//This script reports scores to the Play Games leaderboard and shows it.
public static class PGS
{
    //signs in to Play Games when not yet signed in
    static void SignIn()
    {
        if (!PlayGamesPlatform.Instance.IsAuthenticated())
        {
            PlayGamesPlatform.Instance.Authenticate((bool success) => Debug.Log("Play Games sign-in: " + success));
        }
    }

    public static void SubmitScore(int score)
    {
        SignIn();
        PlayGamesPlatform.Instance.ReportScore(score, GPGSIds.leaderboard_highscore, (bool success) => { });
    }

    public static void DisplayLeaderBoards()
    {
        SignIn();
        PlayGamesPlatform.Instance.ShowLeaderboardUI(GPGSIds.leaderboard_highscore);
    }
}
