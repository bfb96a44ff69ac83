/*
 * Drives the game on the stub engine through the screens after a run ends and checks them: the
 * retry countdown, continuing after a rewarded ad, the game-over ad and score report, saved
 * progress and scene order. Each test sets PlayerPrefs or opens a scene, advances time with
 * Engine.Run or Engine.Frame, then checks shown text, the active scene and the printed output.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class AfterGameTests : Play
{
    static void Die()
    {
        Open(1);
        Engine.Tap();
        Engine.Run(0.5f);
        Player.PlayerDies();
        Engine.Frame();
    }

    [Fact]
    public void TheRetryScreenCountsDownThenGoesBackToStart()
    {
        PlayerPrefs.SetFloat("bestScore", 30);
        Die();
        Assert.Equal("4", Text("Retry Score"));
        Assert.Equal("BEST 30", Text("Best Score"));
        Engine.Run(4.5f);
        Assert.Equal("4", Text("Countdown"));
        // Precision 1 rounds both to one decimal place, so a fill of roughly 0.45 to 0.55 passes.
        Assert.Equal(0.5f, Named("Progress Bar").GetComponent<Image>().fillAmount, 1);
        // A further 5 seconds, 9.5 in all after the death, brings the game back to the start scene
        // with the saved score cleared.
        Engine.Run(5);
        Assert.Equal("Start Scene", Scene);
        Assert.Equal(0, PlayerPrefs.GetFloat("score"));
    }

    [Fact]
    public void ContinueShowsTheRewardedAdAndRestartsFromTheSavedScore()
    {
        Die();
        Find<SceneController>().LoadRetryScene();
        Engine.Frame();
        Assert.Contains("Ads: rewarded video REWARDED_ID_PLACEHOLDER shown", output.ToString());
        Assert.Equal("Game Scene", Scene);
        Assert.Equal(4, Find<GameStatus>().GetCurrentScore(), 0);
        Assert.True(Player.isPlayerLive);
    }

    [Fact]
    public void GameOverShowsTheScoreAnAdAndReportsIt()
    {
        PlayerPrefs.SetFloat("score", 42.4f);
        Open(2);
        Assert.Equal("42", Text("Final Score"));
        Assert.Contains("Ads: interstitial INTERSTITIAL_ID_PLACEHOLDER shown", output.ToString());
        Assert.Contains("Play Games: score 42 reported to LEADERBOARD_ID_PLACEHOLDER", output.ToString());
        Find<GameOver>().RestartGame();
        Engine.Frame();
        Assert.Equal("Start Scene", Scene);
        Assert.Equal(0, PlayerPrefs.GetFloat("score"));
    }

    [Fact]
    public void NoInterstitialOnceNoAdsIsBought()
    {
        PlayerPrefs.SetInt("noads", 1);
        Open(2);
        Assert.DoesNotContain("interstitial", output.ToString());
        Assert.Contains("reported", output.ToString());
    }

    [Fact]
    public void ProgressIsSavedAndTheBestScoreOnlyRises()
    {
        Open(1);
        GameStatus status = Find<GameStatus>();
        status.score = 50;
        status.IncreaseLevel();
        status.Save();
        // A lower score is saved again; the check below shows the best score stays at 50.
        status.score = 20;
        status.Save();
        PlayerData data = status.Load();
        Assert.Equal((1, 20f, 50f, 3), (data.currentLevelIndex, data.score, data.bestScore, data.playerHealth));
        // Reset returns level and score to 0 but keeps the best score; attempt reads 1 afterwards.
        status.ResetGame();
        data = status.Load();
        Assert.Equal((0, 0f, 50f, 1), (data.currentLevelIndex, data.score, data.bestScore, PlayerPrefs.GetInt("attempt")));
    }

    [Fact]
    public void LoadNextSceneOpensTheSceneAfterTheActiveOne()
    {
        Open(2);
        Find<SceneController>().LoadNextScene();
        Engine.Frame();
        Assert.Equal("Win Scene", Scene);
    }
}
