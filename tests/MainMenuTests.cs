/*
 * Checks the MainMenu scene: the saved UnlockLevel driving the lock overlays and the level
 * buttons, the Escape quit dialog, the delayed level panel, the sound setting carried to a second
 * Launch in the same directory, the outbound links, and the ISAdd flag.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class MainMenuTests
{
    [Fact]
    public void FirstRunSeedsLevelOneAndLocksTheRest()
    {
        Start();
        Assert.Equal(1, PlayerPrefs.GetInt("UnlockLevel"));
        // Range(2, 9) covers Lock2 to Lock10.
        Assert.All(Enumerable.Range(2, 9), n => Assert.True(Active("Lock" + n)));

        Start(("UnlockLevel", 4));
        // With 4 unlocked, Lock2 to Lock4 are off and Lock5 to Lock10 stay on.
        Assert.All(Enumerable.Range(2, 3), n => Assert.False(Active("Lock" + n)));
        Assert.All(Enumerable.Range(5, 6), n => Assert.True(Active("Lock" + n)));
    }

    [Fact]
    public void EscapeTogglesTheQuitDialogAndNoKeepsItInStep()
    {
        Start();
        Run("key Escape");
        Assert.True(Active("QuitDb"));
        Run("key Escape");
        Assert.False(Active("QuitDb"));

        // No closes the dialog and keeps the toggle in step, so the next Escape opens it again
        // instead of closing it.
        Run("key Escape", "click No");
        Assert.False(Active("QuitDb"));
        Run("key Escape");
        Assert.True(Active("QuitDb"));

        Assert.Contains("quitting", Run("click Yesbutton"));
    }

    [Fact]
    public void StartShowsTheLevelPanelAfterOneAndAHalfSeconds()
    {
        Start();
        // 1.4 s is 84 frames, short of 1.5 s; the extra 0.2 s brings the total to 96 frames, which
        // is 1.6 s.
        Run("click startbutton", "wait 1.4");
        Assert.False(Active("LevelPanel"));
        Run("wait 0.2");
        Assert.True(Active("LevelPanel"));
        Assert.False(Active("MainMenuPanel"));

        Run("click backMainMenu");
        Assert.True(Active("MainMenuPanel"));
        Assert.False(Active("LevelPanel"));
    }

    [Fact]
    public void OnlyUnlockedLevelsLoad()
    {
        Start(("UnlockLevel", 3));
        // Level 4 is locked at 3, so no load starts and level stays at GetInt's default of 0.
        Run("click level4");
        Assert.Equal("MainMenu", PlayerLoop.scene);
        Assert.Equal(0, PlayerPrefs.GetInt("level"));

        Assert.Contains("Level_No \"Level 3\"", Run("click level3"));
        Assert.Equal("Cargo_Truck", PlayerLoop.scene);
        Assert.Equal(3, PlayerPrefs.GetInt("level"));
    }

    [Fact]
    public void SoundFlipsAndTheNextStartReadsItBack()
    {
        var dir = Directory.CreateTempSubdirectory().FullName;
        // The text after the last "[MainMenu]" is the state after the click. The spaces around
        // soundOff match the whole name in the active list.
        var flipped = Launch(dir, "click Sound\n").Split("[MainMenu]").Last();
        Assert.Contains("audio paused True", flipped);
        Assert.Contains(" soundOff ", flipped);
        Assert.DoesNotContain("soundOn", flipped);
        Assert.Contains("sound=0", flipped);

        // A run with no commands in the same directory must read the saved sound=0 back.
        var next = Launch(dir, "");
        Assert.Contains("audio paused True", next);
        Assert.Contains(" soundOff ", next);
        Directory.Delete(dir, true);
    }

    [Fact]
    public void StoreAndShareLinks()
    {
        Start();
        Assert.Contains("OpenURL https://play.google.com/store/apps/developer?id=Sample%20Developer&hl=en", Run("click More"));
        Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=com.example.eid.animal.transport.truck", Run("click rate"));
        Assert.Contains("ShareURL \" Eid Animal Transport Truck 3D:New Free 2017\" https://play.google.com/store/apps/details?id=com.example.eid.animal.transport.truck", Run("click Share"));
    }

    [Fact]
    public void AnEarlierAdsFlagIsClearedAndOneSetInPlayIsCalled()
    {
        Start(("ISAdd", 1));
        // The flag saved before the start is cleared, so 6 frames pass with no call. Setting it
        // again in play brings the call within 0.02 s, which rounds to one frame.
        Assert.DoesNotContain("ADS CALL", Run("wait 0.1"));
        PlayerPrefs.SetInt("ISAdd", 1);
        Assert.Contains("ADS CALL", Run("wait 0.02"));
    }
}
