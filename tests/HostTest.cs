using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the game anew through the example's host, with no saved values,
/// and reads what the host prints.</summary>
public abstract class HostTest : IDisposable
{
    readonly TextWriter console = Console.Out;
    protected readonly StringWriter output = new StringWriter();

    protected HostTest()
    {
        Console.SetOut(output);
        Environment.SetEnvironmentVariable("PLAYERPREFS", null);
        PlayerPrefs.DeleteAll();
        PluginsInitialization.isPluginInitialized = PluginsInitialization.isRemoveAds = false;
        Host.Start();
        Host.Run("wait 0.1");
    }

    public void Dispose() { Console.SetOut(console); }

    protected static void Run(params string[] lines) { Host.Run(lines); }
    protected static string Button(string name) { return "click EventHandling ControlsHandling " + name; }
    protected static GameObject Find(string name) { return GameObject.Find(name); }
    protected static GameObject Child(string name, int index) { return Find(name).transform.GetChild(index).gameObject; }
    protected static GameObject Panel(int index) { return Child("Dialogues", index); }
    protected static AudioSource Source(string name) { return Find(name).GetComponent<AudioSource>(); }

    /// <summary>Opens a level as the level picker does: the level is stored, then scene 4 loads.</summary>
    protected static void Level(int mode, int level)
    {
        DataStorage.current_mode = mode;
        DataStorage.CurrentLevel(level);
        Application.LoadLevel(4);
        Run("wait 0.1");
    }
}
