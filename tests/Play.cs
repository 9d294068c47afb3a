using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state and the prefs are static, as in the game, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the start's own scenes and commands, and returns what they print.
/// </summary>
static class Play
{
    /// <summary>
    /// A first run over prefs that hold only the given keys.
    /// </summary>
    public static string Start(params (string key, int value)[] saved)
    {
        PlayerPrefs.DeleteAll();
        foreach (var (key, value) in saved)
            PlayerPrefs.SetInt(key, value);
        PlayerPrefs.Save();
        return Capture(Program.Start);
    }

    public static string Run(params string[] commands)
    {
        return Capture(() => Array.ForEach(commands, Program.Command));
    }

    /// <summary>
    /// Level n loaded from the menu, with every level unlocked.
    /// </summary>
    public static string Level(int n)
    {
        Start(("UnlockLevel", 10));
        return Run("click level" + n);
    }

    public static GameObject Find(string name)
    {
        return PlayerLoop.objects.Single(o => o.name == name);
    }

    public static bool Active(string name)
    {
        return Find(name).activeSelf;
    }

    static string Capture(Action action)
    {
        var output = new StringWriter();
        Console.SetOut(output);
        action();
        return output.ToString();
    }

    /// <summary>
    /// The start as its own program in dir, fed the given input.
    /// </summary>
    public static string Launch(string dir, string input)
    {
        var start = new ProcessStartInfo("dotnet", typeof(Program).Assembly.Location)
        {
            WorkingDirectory = dir,
            RedirectStandardInput = true,
            RedirectStandardOutput = true
        };
        using var process = Process.Start(start);
        process.StandardInput.Write(input);
        process.StandardInput.Close();
        var output = process.StandardOutput.ReadToEnd();
        process.WaitForExit();
        return output;
    }
}
