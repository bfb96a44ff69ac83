/*
 * Drives the start menu (index 0), player selection (index 4) and win scene (index 3) by calling
 * the button methods directly. The tests then read active objects, PlayerPrefs, the audio volume,
 * console output captured by Play, and the active scene. A scene change requested by a button
 * takes effect only after Engine.Frame. UnityPurchasing.answerPaid, reset to false for each test,
 * decides whether the store accepts a purchase.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Play
{
    [Fact]
    public void StartMenuButtonsDoWhatTheySay()
    {
        Open(0);
        SceneController menu = Find<SceneController>();
        menu.GameTutorial();
        menu.GameCredits();
        Assert.True(Named("Tutorial Screen").activeSelf && Named("Credits Screen").activeSelf);
        // GameTutorial toggles, so a second call hides the tutorial again while credits stay open.
        menu.GameTutorial();
        Assert.Null(Named("Tutorial Screen"));

        // AudioOnOff mutes the listener to volume 0 and swaps the on icon for the off icon.
        menu.AudioOnOff();
        Assert.Equal(0, AudioListener.volume);
        Assert.True(Named("Audio Off Icon").activeSelf);
        Assert.Null(Named("Audio On Icon"));

        menu.LeaderboardsButton();
        // The leaderboard button prints its request with this id string, and QuitGame sets
        // Engine.quitting.
        Assert.Contains("Play Games: leaderboard LEADERBOARD_ID_PLACEHOLDER", output.ToString());
        menu.QuitGame();
        Assert.True(Engine.quitting);

        menu.LoadPlayerSelectionScene();
        // The load takes effect only on the next frame.
        Engine.Frame();
        Assert.Equal("Player Selection Scene", Scene);
    }

    [Fact]
    public void StartGameOpensTheGameScene()
    {
        Open(0);
        Find<SceneController>().StartGame();
        Engine.Frame();
        Assert.Equal("Game Scene", Scene);
    }

    [Fact]
    public void RemoveAdsIsDeclinedByTheStore()
    {
        Open(0);
        // With answerPaid false the store declines with PaymentDeclined. The button stays and
        // noads stays 0.
        Find<SceneController>().NoAdsButton();
        Engine.Frame();
        Assert.Contains("Store: purchase of noads declined", output.ToString());
        Assert.Contains("Purchase of noads failed: PaymentDeclined", output.ToString());
        Assert.NotNull(Named("No Ads Button"));
        Assert.Equal(0, PlayerPrefs.GetInt("noads"));
    }

    [Fact]
    public void APaidRemoveAdsStoresItAndRemovesTheButton()
    {
        Open(0);
        // A paid purchase stores noads as 1 and removes the button. Reopening the menu keeps the
        // button hidden because the stored flag is read on load.
        UnityPurchasing.answerPaid = true;
        Find<SceneController>().NoAdsButton();
        Engine.Frame();
        Assert.Equal(1, PlayerPrefs.GetInt("noads"));
        Assert.Null(Named("No Ads Button"));
        Open(0);
        Assert.Null(Named("No Ads Button"));
    }

    [Fact]
    public void ASelectedModelIsSavedAndUsedInTheNextRun()
    {
        Open(4);
        PlayerModelSelection selection = Find<PlayerModelSelection>();
        Image preview = GameObject.FindWithTag("Selected Player Model").GetComponent<Image>();
        // The default model playerSprite is shown and already marked Selected.
        Assert.Equal("playerSprite", preview.sprite.name);
        Assert.Equal("Selected", Text("Label"));

        // Viewing another model only previews it, so the label offers Select. Selecting it stores
        // playerModelName, which the game scene then uses for the player's sprite.
        selection.ViewPlayerModel(Named("redSprite Model"));
        Assert.Equal("redSprite", preview.sprite.name);
        Assert.Equal("Select", Text("Label"));
        selection.SelectPlayerModel(Named("Select Button"));
        Assert.Equal("Selected", Text("Label"));
        Assert.Equal("redSprite", PlayerPrefs.GetString("playerModelName"));

        Open(1);
        Assert.Equal("redSprite", Player.GetComponent<SpriteRenderer>().sprite.name);
    }

    [Fact]
    public void OneMusicPlayerPlaysAcrossScenes()
    {
        Open(0);
        AudioController music = Find<AudioController>();
        Open(1);
        Open(0);
        // The music object outlives scene loads. After going start, game, start, exactly one
        // exists, and it is the first one, still playing.
        Assert.Same(music, Object.FindObjectsOfType<AudioController>().Single());
        Assert.True(music.GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void ThePanelFadesInThenHides()
    {
        Open(0);
        // At 0.96 s the panel's alpha is about 0.5. By about 2.06 s the panel is hidden.
        Engine.Run(0.96f);
        Assert.Equal(0.5f, Named("Fade Panel").GetComponent<SpriteRenderer>().color.a, 1);
        Engine.Run(1.1f);
        Assert.Null(Named("Fade Panel"));
    }

    [Fact]
    public void DecorationsOrbitAndFollowTheirRoutes()
    {
        Open(0);
        // After 4.5 s the orbiter sits at (0, 5), and the flyer has moved on to its lower second
        // route.
        Engine.Run(4.5f);
        Vector2 orbiter = Named("Orbiter").transform.position;
        Assert.Equal(0, orbiter.x, 1);
        Assert.Equal(5, orbiter.y, 1);
        Vector2 flyer = Named("Route Flyer").transform.position;
        Assert.True(flyer.y < 4, "the flyer is on the second route, below the first");

        // Invoking OnDrawGizmos records the route's drawing: a 0.25 sphere at the first point (-2,
        // 4), and, second from last, a line from that point to (-1, 5).
        Engine.Send(Named("Route 1"), "OnDrawGizmos");
        Assert.Equal("sphere (-2.00, 4.00) r 0.25", Gizmos.drawn[0]);
        Assert.Equal("line (-2.00, 4.00) to (-1.00, 5.00)", Gizmos.drawn[^2]);
    }

    [Fact]
    public void WinSceneRestartGoesBackToStart()
    {
        Open(3);
        Assert.Equal("YOU WIN", Text("Win Label"));
        // Restart from the win scene loads the start scene after one frame.
        Find<SceneController>().LoadStartScene();
        Engine.Frame();
        Assert.Equal("Start Scene", Scene);
    }
}
