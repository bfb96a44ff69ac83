/*
 * Plays the game scene, build index 1, through Play's engine by loading it, tapping and advancing
 * time, then checks the player's parent step, health, score, level layout, time scale and end
 * screens. Tests that need a stored attempt, health or level index write it to PlayerPrefs before
 * Open, because the scene reads those values when it loads. Play's constructor resets the engine
 * and seeds Random with 1 for every test, so each test begins from the same layout.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests : Play
{
    [Fact]
    public void ARunStartsOnTheFirstStepOfTheStoredLevel()
    {
        // The stored attempt count of 4 becomes 5 after Open, so loading the scene adds one to it.
        PlayerPrefs.SetInt("attempt", 4);
        Open(1);
        Assert.Equal(5, PlayerPrefs.GetInt("attempt"));
        // With no level index stored, the first level is shown as "1/3".
        Assert.Equal("1/3", Text("Level Text"));
        Assert.Equal(4, Steps.Length);
        Assert.Same(Steps[0].transform, Player.transform.parent);
        Assert.Equal(3, Steps[0].ReturnStepValue());
        Assert.True(Steps.All(s => s.transform.position.y < 0));
        Assert.Equal(-6, Named("Level Band(Clone)").transform.position.y, 2);
    }

    [Fact]
    public void StoredHealthIsTakenByPlayerAndFirstStep()
    {
        // Stored health of 7 replaces the 3 the first step otherwise holds, on both the player and
        // that step.
        PlayerPrefs.SetInt("playerHealth", 7);
        Open(1);
        Assert.Equal(7, Player.GetPlayerHealth());
        Assert.Equal(7, Steps[0].ReturnStepValue());
    }

    [Fact]
    public void TheAimLineRunsOutToTheStepBelowAndTintsIt()
    {
        Open(1);
        // After 1.5 s the aim line's end point reaches half a unit above the step below, and that
        // step turns black.
        Engine.Run(1.5f);
        LineRenderer line = Player.GetComponentInChildren<LineRenderer>();
        Assert.Equal(Steps[1].transform.position.y + 0.5f, line.GetPosition(1).y, 1);
        Assert.Equal(Color.black, Steps[1].GetComponent<SpriteRenderer>().color);
    }

    [Fact]
    public void ATapAtTheBottomOfTheSwingLandsOnTheNextStep()
    {
        Open(1);
        // A tap at 1.5 s and a 0.6 s flight land on the next step. Health goes from the first
        // step's 3 to 5, the score text shows the +2 gained, and the stored playerHealth follows.
        Engine.Run(1.5f);
        Engine.Tap();
        Engine.Run(0.6f);
        Assert.Same(Steps[1].transform, Player.transform.parent);
        Assert.Equal(5, Player.GetPlayerHealth());
        Assert.Equal(5, PlayerPrefs.GetInt("playerHealth"));
        Assert.Equal("+2", Text("Score"));
        Assert.Equal(0.75f, Vector2.Distance(Player.transform.position, Steps[1].transform.position), 2);
        Assert.True(Find<GameStatus>().gameActive);
    }

    [Fact]
    public void SlowMotionAndTriangleStepsCatchThePlayerTheirWay()
    {
        // Level index 1 is the second level. There the first hop ends 0.765 from the step's
        // centre, at the step's first child point scaled by 1.53.
        PlayerPrefs.SetInt("currentLevelIndex", 1);
        Open(1);
        HopTo(Steps[1]);
        Transform point = Steps[1].transform.GetChild(0);
        Assert.Equal(0.765, Vector2.Distance(Player.transform.position, Steps[1].transform.position), 0.01);
        Assert.Equal(0, Vector2.Distance(Player.transform.localPosition, point.localPosition * 1.53f), 1);
        HopTo(Steps[2]);
        // The second step of this level slows time to 0.65, and the third puts it back to 1.
        Assert.Equal(0.65f, Time.timeScale);
        HopTo(Steps[3]);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void RestingCostsHealthAtEachEndOfTheSwingUntilDeath()
    {
        Open(1);
        // Resting 3.1 s takes health from 3 to 2 and spawns a decrement popup. Six more seconds
        // kill the player, show the retry screen and store health 0.
        Engine.Run(3.1f);
        Assert.Equal(2, Player.GetPlayerHealth());
        Assert.NotNull(Named("Score Dec Holder(Clone)"));
        Engine.Run(6);
        Assert.False(Player.isPlayerLive);
        Assert.True(Named("Retry Screen").activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("playerHealth"));
    }

    [Fact]
    public void AHopThatMissesFallsOutOfViewAndDies()
    {
        Open(1);
        // A tap only 0.2 s into the swing misses. After 3 s the player has fallen without a parent
        // step and died.
        Engine.Run(0.2f);
        Engine.Tap();
        Engine.Run(3);
        Assert.False(Player.isPlayerLive);
        Assert.Null(Player.transform.parent);
        Assert.NotNull(Named("Retry Screen"));
    }

    [Fact]
    public void TheThirdStepLaysOutTheNextLevelAndTheLastRaisesIt()
    {
        Open(1);
        HopTo(Steps[1]);
        HopTo(Steps[2]);
        // Landing on the third step adds the next level's 4 steps, 8 in all, with signs "2" and
        // "3".
        Assert.Equal(8, Steps.Length);
        Assert.Equal(new[] { "2", "3" }, Object.FindObjectsOfType<TMPro.TextMeshPro>().Where(t => t.name == "Level Sign").Select(t => t.text));
        HopTo(Steps[3]);
        // The last step raises the level to "2/3" and logs a level-achieved event with level 2.
        Assert.Equal("2/3", Text("Level Text"));
        Assert.Contains("Facebook: app event fb_mobile_level_achieved {fb_level=2}", output.ToString());
    }

    [Fact]
    public void TheLastLevelShowsPerfectAndItsLastStepWins()
    {
        // Index 2 is the last level, so its sign reads PERFECT. Its third step has no next level
        // to lay out and must print no errors.
        PlayerPrefs.SetInt("currentLevelIndex", 2);
        Open(1);
        Assert.Equal("PERFECT", Text("Level Sign"));
        HopTo(Steps[1]);
        HopTo(Steps[2]);
        Assert.Equal("", errors.ToString());
        HopTo(Steps[3]);
        Assert.Equal("Win Scene", Scene);
    }

    [Fact]
    public void ScoreCountsWhilePlayingAndPauseStopsIt()
    {
        Open(1);
        Engine.Tap();
        Engine.Run(1);
        GameStatus status = Find<GameStatus>();
        // One second of play after a tap gives a score of 8. PauseGame toggles, so the first call
        // freezes the score and shows the pause image.
        Assert.Equal(8, status.GetCurrentScore(), 0);
        status.PauseGame();
        Engine.Run(1);
        Assert.Equal(8, status.GetCurrentScore(), 0);
        Assert.True(Named("Pause Image").activeSelf);
        status.PauseGame();
        Assert.Equal(1, Time.timeScale);
        // GameObject.Find skips inactive objects, so null here means the pause image was hidden.
        Assert.Null(Named("Pause Image"));
    }

    [Fact]
    public void TheCameraSettlesAboveTheStepAndTheTopShredderClearsOldSteps()
    {
        Open(1);
        Engine.Run(2);
        // After 2 s the camera rests 2.1 above the first step.
        Assert.Equal(Steps[0].transform.position.y + 2.1f, Camera.main.transform.position.y, 1);
        Assert.Equal(4.21f, Named("Right Shredder").transform.position.x, 2);
        Step first = Steps[0];
        HopTo(Steps[1]);
        HopTo(Steps[2]);
        HopTo(Steps[3]);
        Engine.Run(2);
        // Unity's bool conversion is false for a destroyed object. After the three hops and 2 s
        // more, the first step has been cleared.
        Assert.False(first);
    }
}
