/*
 * Plays the game through Program.Command the way a person would and checks the printed screen, the
 * sound and mixer lines, and the saved progress. The constructor restarts at the splash and points
 * PlayerPrefs at a new temp file, so no progress carries over between tests. Play keeps only the
 * output of its last command.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// One class, so that the tests take turns at the static stand-in.
public class GameTests
{
    public GameTests()
    {
        // GetTempFileName creates the file empty, and an empty file loads as no prefs, so every
        // GetInt gives 0.
        PlayerPrefs.path = Path.GetTempFileName();
        Program.Start();
    }

    // Returns what the last command printed.
    static string Play(params string[] commands)
    {
        var output = new StringWriter();
        foreach (var command in commands)
        {
            Console.SetOut(output = new StringWriter());
            Program.Command(command);
        }
        return output.ToString();
    }

    [Fact]
    public void Splash_AnyKeyOrFourSecondsOpensTheMenu()
    {
        Assert.Contains("-- Menu --", Play("key"));
        Program.Start();
        // Each wait adds its closing frame: after 196 frames (3.92 s) the splash still shows, and
        // after 207 (4.14 s) the menu shows.
        Assert.Contains("-- Start --", Play("wait 3.9"));
        Assert.Contains("-- Menu --", Play("wait 0.2"));
    }

    [Fact]
    public void NewGame_ResetsProgressAndOpensLevel1()
    {
        PlayerPrefs.SetInt("score", 7);
        Assert.Contains("-- Level1 --\nScore Text: Score: 0\nLives Text: Lives: 3", Play("key", "click New"));
    }

    [Fact]
    public void Continue_OffWithNoSave_OpensTheSavedLevel()
    {
        Assert.Contains("Continue can't be pressed.", Play("key", "click Continue"));
        // 'right 60' wins Level1, so Continue after a restart opens Level2.
        Play("click New", "right 60", "click Save");
        Program.Start();
        Assert.Contains("-- Level2 --", Play("key", "click Continue"));
    }

    [Fact]
    public void Reset_ClearsProgressAndTurnsContinueOff()
    {
        PlayerPrefs.SetInt("level", 4);
        Play("key");
        Assert.Contains("[Continue] (can't be pressed)", Play("click Reset"));
    }

    [Fact]
    public void Roll_ArrowKeysPushTheBall()
    {
        // This is ten frames with the key held plus the released closing frame. Vector3 prints one
        // decimal, so 0.3 stands for any x from 0.25 up to 0.35.
        Assert.Contains("Player at (0.3, 0.0, 0.0)", Play("key", "click New", "right 10"));
    }

    [Fact]
    public void Camera_KeepsItsOffsetFromTheBall()
    {
        Assert.Contains("Main Camera at (0.3, 10.0, -10.0)", Play("key", "click New", "right 10"));
    }

    [Fact]
    public void PickUp_CountsGoesAndSounds()
    {
        var screen = Play("key", "click New", "right 25");
        Assert.Contains("[sound] Pick Up: pick up\n[sound] Player: pick up", screen);
        Assert.Contains("Count Text: Count: 1/3", screen);
        // The first pick up sat at (2, 0, 0), and its line must no longer appear.
        Assert.DoesNotContain("(2.0, 0.0, 0.0)", screen);
    }

    [Fact]
    public void PickUps_Turn()
    {
        // By now Level1 has run 52 frames (1 from click New's closing frame and 51 from wait 1),
        // and the expected angles are 52 times (0.3, 0.6, 0.9).
        Assert.Contains("Pick Up at (2.0, 0.0, 0.0) turned (15.6, 31.2, 46.8)", Play("key", "click New", "wait 1"));
    }

    [Fact]
    public void Bonus_Adds100()
    {
        Assert.Contains("[sound] Player: bonus\n-- Level1 --\nScore Text: Score: 100", Play("key", "click New", "up 40"));
    }

    [Fact]
    public void KillPickup_CostsALife_HintOnlyTheFirstTime()
    {
        var screen = Play("key", "click New", "down 40");
        Assert.Contains("Lives: 2", screen);
        Assert.Contains("Win Text: You should not run into the pink cubes, You Died!!\n[Retry]", screen);
        // Retry reloads Level1, and the second death shows the shorter message.
        Assert.Contains("Win Text: You Died!! Again!!!", Play("click Retry", "down 40"));
    }

    [Fact]
    public void Void_CostsALife_HintOnlyTheFirstTime()
    {
        Assert.Contains("Win Text: You should not roll into holes, You Died!!", Play("key", "click New", "left 40"));
        Assert.Contains("Win Text: You Died!! Again!!!", Play("click Retry", "left 40"));
    }

    [Fact]
    public void Win_SavesTheNextLevel_NextOpensItWithTheScore()
    {
        Assert.Contains("Win Text: You Win!\n[Next]", Play("key", "click New", "right 60"));
        // Winning alone, before any button is pressed, already saved the next level.
        Assert.Equal(2, PlayerPrefs.GetInt("level"));
        Assert.Contains("-- Level2 --\nScore Text: Score: 3", Play("click Next"));
    }

    [Fact]
    public void Retry_CarriesScoreAndLives()
    {
        // After one pick up and one death, score 1 and lives 2 survive the reload.
        Assert.Contains("-- Level1 --\nScore Text: Score: 1\nLives Text: Lives: 2", Play("key", "click New", "right 25", "left 80", "click Retry"));
    }

    [Fact]
    public void Hud_FollowsScoreAndLives()
    {
        Assert.Contains("Score Text: Score: 1\nLives Text: Lives: 2", Play("key", "click New", "right 25", "left 80"));
    }

    [Fact]
    public void Pause_StopsTheBall_EscOrResumeGoesOn()
    {
        Assert.Contains("[Resume]", Play("key", "click New", "esc"));
        // While the pause panel is up, a held arrow leaves the ball at the origin.
        Assert.Contains("Player at (0.0, 0.0, 0.0)", Play("right 10"));
        Assert.DoesNotContain("[Resume]", Play("esc"));
        // esc shows the panel again, and Resume hides it.
        Assert.DoesNotContain("[Resume]", Play("esc", "click Resume"));
        Assert.Contains("Player at (0.3, 0.0, 0.0)", Play("right 10"));
    }

    [Fact]
    public void QuitSavesThisLevel_SaveAfterAWinTheNext()
    {
        Assert.Contains("-- End --", Play("key", "click New", "esc", "click Quit"));
        // Quitting mid-level saves the level being played, which is 1.
        Assert.Equal(1, PlayerPrefs.GetInt("level"));
        Program.Start();
        Assert.Contains("-- End --", Play("key", "click New", "right 60", "click Save"));
        Assert.Equal(2, PlayerPrefs.GetInt("level"));
    }

    [Fact]
    public void EndScreen_QuitsOnAnyKeyOrAfterSixSeconds()
    {
        // After Quit, the End scene has run 297 frames (5.94 s) without quitting, and 11 more
        // frames, to 6.16 s, make it quit.
        Play("key", "click Quit", "wait 5.9");
        Assert.False(Application.isQuitting);
        Play("wait 0.2");
        Assert.True(Application.isQuitting);
        Program.Start();
        Play("key", "click Quit", "key");
        Assert.True(Application.isQuitting);
    }

    [Fact]
    public void GameOver_AtNoLivesLeft()
    {
        // Saving level 1 with one life lets Continue start a run in which the kill pickup ends the
        // game.
        PlayerPrefs.SetInt("level", 1);
        PlayerPrefs.SetInt("lives", 1);
        Assert.Contains("Win Text: Game Over!!!\n[Menu]", Play("key", "click Continue", "down 40"));
    }

    [Fact]
    public void MenuKeys_FirstArrowSelectsNew()
    {
        // The menu starts with nothing selected, and one arrow press selects New.
        Assert.DoesNotContain("(selected)", Play("key"));
        Assert.Contains("[New] (selected)", Play("down"));
    }

    [Fact]
    public void Volume_SetsTheMastersVolume()
    {
        Assert.Contains("[mixer] masterVol = -20", Play("key", "volume -20"));
    }
}
