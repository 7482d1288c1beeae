using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives the game as the host does: a new run with its own save folder, typed commands,
/// frames.</summary>
public static class Play
{
    /// <summary>Starts the game in a new save folder and waits until the menu is up.</summary>
    public static string StartToMenu(string folder = null)
    {
        folder = folder ?? NewFolder();
        GameHost.Start(folder);
        GameHost.Wait(15);
        Assert.Equal(StringsSource.sceneNameMainMenu, StandIn.ActiveSceneName);
        return folder;
    }

    public static string NewFolder()
    {
        string folder = Path.Combine(Path.GetTempPath(), "hill-tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        return folder;
    }

    /// <summary>Runs a command; a refusal (no such button, cannot be clicked) fails the test.</summary>
    public static void Do(string command)
    {
        Assert.Equal("", GameHost.Execute(command));
    }

    public static T Find<T>(string name) { return GameHost.Find<T>(name); }

    public static GameSave ReadSave() { return GameStorageManager.ReadGameData(); }
}
