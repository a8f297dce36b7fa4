using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays a new profile in the example's scene, with its own saved-prefs folder.
public abstract class GameTest : IDisposable
{
    readonly string prefsDir = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

    protected GameTest()
    {
        Environment.SetEnvironmentVariable("GAME_PREFS_DIR", prefsDir);
        Engine.Reset();
        Scene.Load();
        Engine.Frame(Host.FrameTime);
    }

    public void Dispose()
    {
        Engine.Reset();
        if (Directory.Exists(prefsDir))
            Directory.Delete(prefsDir, true);
    }

    protected static MyProfile Profile { get { return MyProfile.Instance; } }

    // Runs the example's commands, one a line; returns what the last one printed.
    protected static string Run(params string[] commands)
    {
        string output = "";
        foreach (string command in commands)
            output = Host.Exec(command);
        return output;
    }

    // The text of the first active label named name (or under an object of that name).
    protected static string Text(string name)
    {
        string shown = Host.Exec("show " + name);
        int colon = shown.IndexOf(": ", StringComparison.Ordinal);
        Assert.True(colon > 0, "no label under " + name + ": " + shown);
        int end = shown.IndexOf('\n');
        return (end < 0 ? shown.Substring(colon + 2) : shown.Substring(colon + 2, end - colon - 2)).Replace("\\n", "\n");
    }

    protected static bool IsActive(string name)
    {
        return !Host.Exec("show " + name).StartsWith("no active ", StringComparison.Ordinal);
    }

    // Earnings as the time warps and the welcome screen credit them.
    protected static void Earn(double cash)
    {
        Profile.CreditBalanceAndResetTimers(cash);
    }
}
