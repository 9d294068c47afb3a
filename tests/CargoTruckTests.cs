/*
 * Checks the Cargo_Truck scene through the same text commands that Program reads. Each test loads
 * a level, runs commands and then asserts on the printed state lines, on how many times an exact
 * output line appears, and on which objects are active. The expected values fix each level's setup
 * (texts, skybox, truck pose, environment, herd and weather), the countdown, falls, goal, crash,
 * pause and the end buttons.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Play;

public class CargoTruckTests
{
    static int Count(string output, string line)
    {
        // Anchoring with Multiline counts only whole lines, so "fail" inside a longer line is not
        // counted; escaping makes dots and brackets literal.
        return Regex.Matches(output, "^" + Regex.Escape(line) + "$", RegexOptions.Multiline).Count;
    }

    static void OnlyLevelRoot(int n)
    {
        // Exactly one level root is on: Level n must be active and each of the other nine
        // inactive.
        Assert.All(Enumerable.Range(1, 10), i => Assert.Equal(i == n, Active("Level" + i)));
    }

    [Fact]
    public void LevelOneSetsUpWithoutWeather()
    {
        Assert.Contains("Level_No \"Level 1\"", Level(1));
        // TimeText shows minutes:seconds, and it is already "8:20" after 30 frames of level 1.
        var state = Run("wait 0.5");
        Assert.Contains("WoodText \"Chances :0/3\", TimeText \"8:20\"", state);
        Assert.Contains("skybox GreenSky", state);
        Assert.Contains("truck: position (665, 4.36, 54.8), rotation (0, 273.279, 0)", state);
        OnlyLevelRoot(1);
        Assert.True(Active("Env") && Active("diffobj") && Active("D_light") && Active("cow"));
        Assert.False(Active("GreenEnv") || Active("DesertEnv") || Active("SnowEnv") || Active("goat") || Active("sheep"));
        Assert.False(Active("Rain") || Active("SnowFalling"));

        // The scene run with no level saved sets up level 1.
        Start();
        // This skips the menu. The load happens at the end of the next frame, which the wait of 6
        // frames supplies, and with no level saved the scene sets up level 1.
        SceneManager.LoadScene("Cargo_Truck");
        Assert.Contains("Level_No \"Level 1\"", Run("wait 0.1"));
        OnlyLevelRoot(1);
    }

    [Fact]
    public void LevelFourSetsUpWithSnowAfterHalfASecond()
    {
        Level(4);
        var state = Run("wait 0.1");
        // Level 4 starts at 2:50, which is 170 s; Rain is on at 0.1 s and gives way to SnowFalling
        // by 0.5 s.
        Assert.Contains("Level_No \"Level 4\", WoodText \"Chances :0/8\", TimeText \"2:50\"", state);
        Assert.Contains("skybox SnowSky", state);
        Assert.Contains("truck: position (370.98, 15.36, 120.56), rotation (0, 2.085, 0)", state);
        OnlyLevelRoot(4);
        Assert.True(Active("SnowEnv") && Active("GreenObj") && Active("goat"));
        Assert.False(Active("Env") || Active("D_light") || Active("cow") || Active("sheep"));
        Assert.True(Active("Rain"));

        Run("wait 0.4");
        Assert.True(Active("SnowFalling"));
        Assert.False(Active("Rain"));
    }

    [Fact]
    public void CountdownEndsInAFailOnce()
    {
        Level(4);
        // 171 s is 10260 frames, past the 170 s countdown. The fail, the two ad calls and the
        // freeze must each happen once, although later frames still see the timer at zero.
        var output = Run("wait 171");
        Assert.Equal(1, Count(output, "fail"));
        Assert.Equal(1, Count(output, "AdsManager.nativeaddLarge"));
        Assert.Equal(1, Count(output, "AdsManager.ShowInterstitial"));
        Assert.Contains("TimeText \"0:00\"", output);
        Assert.Contains("timeScale 0.001, audio paused True", output);
        Assert.True(Active("OverDialogbox"));
    }

    [Fact]
    public void EachAnimalCountsOnceAndTheLastOneEndsTheLevel()
    {
        Level(1);
        // The first fall counts 1/3. A second contact on cow1, which is already counted, leaves
        // the tally unchanged, and cow1 is then gone from the scene.
        Assert.Contains("Chances :1/3", Run("fall"));
        var ground = new ContactPoint { otherCollider = Find("ground").GetComponent<Collider>() };
        Find("cow1").SendMessage("OnCollisionEnter", new Collision { contacts = new[] { ground } });
        Assert.Contains("Chances :1/3", Run("wait 0.2"));
        Assert.DoesNotContain(PlayerLoop.objects, o => o.name == "cow1");

        // Falls of cow2 and cow3 pause the game in the same command, but the text reads 3/3 only
        // after a further frame.
        Assert.Contains("timeScale 0.001, audio paused True", Run("fall", "fall"));
        Assert.Contains("Chances :3/3", Run("wait 0.1"));
        Assert.True(Active("OverDialogbox"));
    }

    [Fact]
    public void GoalOpensTheWinDialogAndPaysTheBonus()
    {
        Level(1);
        Run("goal");
        // The goal's own frame does not open the dialog; a later frame does, paying 300 into
        // counter exactly once.
        Assert.False(Active("WinDialogbox"));
        var output = Run("wait 0.1");
        Assert.True(Active("WinDialogbox"));
        Assert.Equal(1, Count(output, "Counter300"));
        Assert.Equal(300, PlayerPrefs.GetInt("counter"));
        Assert.True(AudioListener.pause);
    }

    [Fact]
    public void CrashOpensTheLosePanel()
    {
        Level(1);
        Run("crash", "wait 0.1");
        Assert.True(Active("GameLose"));
        Assert.Equal(0.001f, Time.timeScale);
    }

    [Fact]
    public void EscapePausesAndEachWayBackResumes()
    {
        Level(1);
        // Each way back starts from a fresh pause. The pause freezes time at 0.0001, unlike the
        // 0.001 of a level's end, and each way back must restore full speed and sound.
        foreach (var back in new[] { "key Escape", "click onResume", "click onPause" })
        {
            var paused = Run("key Escape");
            Assert.Contains("AdsManager.ShowUnityAdd", paused);
            Assert.Contains("timeScale 0.0001, audio paused True", paused);
            Assert.True(Active("PausePanel"));
            Assert.Contains("timeScale 1, audio paused False", Run(back));
            Assert.False(Active("PausePanel"));
        }
    }

    [Fact]
    public void NextButtonLoadsTheNextLevelWithTheSoundSetting()
    {
        Start();
        // click level1 loads Cargo_Truck at the end of that frame, so nextbutton already acts in
        // the level.
        var next = Run("click level1", "click nextbutton");
        Assert.Contains("Level_No \"Level 2\"", next);
        Assert.Contains("timeScale 1, audio paused False", next);
        Assert.Equal(2, PlayerPrefs.GetInt("UnlockLevel"));

        // After the last level, next starts over at level 1.
        Level(10);
        Assert.Contains("Level_No \"Level 1\"", Run("click nextbutton"));
        OnlyLevelRoot(1);
    }

    [Fact]
    public void NextButtonNeverLowersTheUnlockedLevel()
    {
        // With 7 unlocked, finishing level 3 saves level 4 but leaves UnlockLevel at 7.
        Start(("UnlockLevel", 7));
        Run("click level3", "click nextbutton");
        Assert.Equal(4, PlayerPrefs.GetInt("level"));
        Assert.Equal(7, PlayerPrefs.GetInt("UnlockLevel"));
    }

    [Fact]
    public void EndButtons()
    {
        Level(4);
        Run("click Snow");
        Assert.True(Active("SnowFalling"));
        Assert.False(Active("Rain"));
        Run("click bSound");
        Assert.False(Active("belt_sound"));

        // Restart after a fall and a pause resets chances to 0/8 and time to full speed.
        Run("fall", "key Escape", "click Restartbutton");
        Assert.Contains("Chances :0/8", Run("wait 0.1"));
        Assert.Equal(1f, Time.timeScale);
        Run("key Escape", "click Nobutton");
        Assert.Contains("[Cargo_Truck] timeScale 1,", Run("wait 0.1"));

        // After the timeout, Quitbutton hides the over dialog, and Pausebutton keeps the 0.001
        // freeze.
        Run("wait 171", "click Quitbutton");
        Assert.False(Active("OverDialogbox"));
        Assert.Contains("[Cargo_Truck] timeScale 0.001,", Run("click Pausebutton"));
        Assert.Contains("Level_No \"Level 4\"", Run("click menubutton", "wait 0.1", "click level4"));
    }

    [Fact]
    public void TimeoutAndLastFallInOneFrameCountAsAFail()
    {
        Level(1);
        Run("fall", "fall");
        // At a timeScale of 60000 each frame is 1000 s, so level 1's countdown ends in the same
        // frame as the third fall; only one fail and one interstitial may result.
        Time.timeScale = 60000;
        var output = Run("fall");
        Assert.Equal(1, Count(output, "fail"));
        Assert.Equal(1, Count(output, "AdsManager.ShowInterstitial"));
    }

    [Theory]
    [InlineData(8)]
    [InlineData(10)]
    public void RainStartsHalfASecondIntoLevelsEightAndTen(int n)
    {
        Level(n);
        // Send writes a script exception as a line naming its type, so "Exception" in the output
        // means level 8 or 10 threw during setup.
        Assert.DoesNotContain("Exception", Run("wait 0.5"));
        Assert.True(Active("Rain"));
        Assert.False(Active("SnowFalling"));
    }
}
