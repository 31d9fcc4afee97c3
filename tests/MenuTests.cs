/*
 * Drives the game's menus through a test host: each test hands Run a sequence of button presses
 * and scripted commands such as "click X value v" or "wait t", then checks scene indices,
 * DataStorage values, sprite names and the host's captured output. Scene indices follow the menu
 * flow: Play goes from 0 to 1, a mode to 2, Select to 3, and a short wait then moves on to 4.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : HostTest
{

    [Fact]
    public void MainMenu()
    {
        DataStorage storage = DataStorage.instance;
        Assert.NotNull(storage);
        // Both dialogues are opened together so that a single Cancel press can be checked to close
        // both.
        Run(Button("Setting"), Button("Exit"));
        GameObject setting = Find("SettingDialogue"), exit = Find("ExitDialogue");
        Assert.True(setting.activeSelf && exit.activeSelf);
        Run(Button("2"), "click MusicSlider value 0.3", "click SoundSlider value 0.6");
        Assert.Equal(2, DataStorage.SteeringSelection());
        Assert.Equal("SteeringPressed2", Find("Steering2").GetComponent<Image>().sprite.name);
        Assert.Equal("SteeringUnpressed0", Find("Steering0").GetComponent<Image>().sprite.name);
        Assert.Equal(0.3f, DataStorage.MusicVolume());
        // A slider value has to reach both the stored setting and the live audio sources, so both
        // are compared.
        Assert.Equal((0.3f, 0.6f), (Source("Music").volume, Source("Sound").volume));
        Run(Button("Cancel"));
        Assert.False(setting.activeSelf || exit.activeSelf);

        Run(Button("Rate"), Button("MoreApp"), Button("Game1"), Button("Game2"), Button("Game3"));
        Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=com.example.tractorfarming", output.ToString());
        Assert.Contains("OpenURL https://play.google.com/store/search?q=pub:com.example.tractorfarming", output.ToString());
        // Game1 to Game3 each open a store page whose id ends in the button's number.
        for (int i = 1; i <= 3; i++) Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=com.example.game" + i, output.ToString());

        Run(Button("Play"));
        Assert.Equal(1, Application.loadedLevel);
        // Returning to the menu must keep the same DataStorage, and "instantiate" appears once in
        // the output, so reloading the menu does not create a second storage object.
        Run(Button("Back"), "wait 0.1");
        Assert.Same(storage, DataStorage.instance);
        Assert.Single(System.Text.RegularExpressions.Regex.Matches(output.ToString(), "instantiate"));
        Run(Button("Quit"));
        Assert.True(Engine.quit);
    }

    [Fact]
    public void SavedValuesOutliveARestart()
    {
        string file = Path.GetTempFileName();
        // Saved preferences are pointed at a temporary file, so after Host.Start restarts the game
        // the slider and steering values can only come from that file.
        Environment.SetEnvironmentVariable("PLAYERPREFS", file);
        Run(Button("Setting"), "click MusicSlider value 0.25", Button("1"));
        Host.Start();
        Run("wait 0.1");
        // Cleanup runs before the asserts, so a failing assert does not leave the variable set or
        // the file behind.
        Environment.SetEnvironmentVariable("PLAYERPREFS", null);
        File.Delete(file);
        Assert.Equal(0.25f, Source("Music").volume);
        Assert.Equal(1, DataStorage.SteeringSelection());
    }

    [Fact]
    public void RemoveAdsButtonStaysUntilThePurchaseIsOwned()
    {
        // With nothing owned, the click only logs a failure; once the RemoveAds pref is 1, a short
        // wait lets the menu remove the button.
        Run("click RemoveAds");
        Assert.Contains("Purchase of RemoveAds did not go through", output.ToString());
        Assert.NotNull(Find("RemoveAds"));
        PlayerPrefs.SetInt("RemoveAds", 1);
        Run("wait 0.1");
        Assert.Null(Find("RemoveAds"));
    }

    [Fact]
    public void ModeSelection()
    {
        Assert.True(PluginsInitialization.isPluginInitialized);
        Run(Button("Play"), Button("Wheat"));
        Assert.Equal((2, 0), (Application.loadedLevel, DataStorage.current_mode));
        // The first Rice press unlocks rice (RiceMode becomes 1) but stays on scene 1; only the
        // second press enters mode 1.
        Run(Button("Back"), Button("Rice"));
        // Locked rice plays a video; only this screen's handler rewards it.
        Assert.Equal(1, Application.loadedLevel);
        Assert.Equal((1, 0, 0), (DataStorage.RiceMode(), DataStorage.WheatLevel(), DataStorage.RiceLevel()));
        Assert.Null(Find("RiceVideo"));
        Run(Button("Rice"));
        Assert.Equal((2, 1), (Application.loadedLevel, DataStorage.current_mode));
        Run(Button("Back"), Button("Back"));
        Assert.Equal(0, Application.loadedLevel);
    }

    /// <summary>
    /// Yields null when the Image has no sprite.
    /// </summary>
    static string Sprite(string name) { return Find(name).GetComponent<Image>().sprite?.name; }
    /// <summary>
    /// The first child of a level button is its lock status.
    /// </summary>
    static GameObject Status(int level) { return Child("Level" + level, 0); }

    [Fact]
    public void LevelSelection()
    {
        // With WheatLevel 2, level 2 starts selected, level 3 offers a video unlock and level 4 is
        // locked.
        DataStorage.WheatLevel(2);
        Run(Button("Play"), Button("Wheat"), "wait 0.1");
        Assert.Equal(("WheatMode", "LevelPressed2"), (Sprite("ModeName"), Sprite("Level2")));
        Assert.Equal("Spray the wheat", Find("Objective").GetComponent<Text>().text);
        Assert.False(Status(2).activeSelf);
        Assert.Equal("VideoUnlock", Status(3).GetComponent<Image>().sprite.name);
        Assert.Equal("Locked", Status(4).GetComponent<Image>().sprite.name);

        Run("click EventHandling LevelSelect 1");
        Assert.Equal(("LevelPressed1", "LevelUnpressed2"), (Sprite("Level1"), Sprite("Level2")));
        Assert.Equal("Plant the wheat", Find("Objective").GetComponent<Text>().text);
        // Picking locked level 4 and pressing Select leaves the game on scene 2.
        Run("click EventHandling LevelSelect 4", Button("Select"));
        Assert.Equal(2, Application.loadedLevel);

        // The first click on level 3 unlocks it by raising WheatLevel to 3 and makes level 4 the
        // next video unlock; the second click selects it.
        Run("click EventHandling LevelSelect 3");
        Assert.Equal(3, DataStorage.WheatLevel());
        Assert.False(Status(3).activeSelf);
        Assert.Equal("VideoUnlock", Status(4).GetComponent<Image>().sprite.name);
        Run("click EventHandling LevelSelect 3", Button("Select"));
        Assert.Equal((3, 3), (DataStorage.current_level, Application.loadedLevel));
    }

    [Fact]
    public void LevelSelectionBackAndLoading()
    {
        Run(Button("Play"), Button("Wheat"), Button("Back"));
        Assert.Equal(1, Application.loadedLevel);
        // With no level clicked, Select still loads scene 3.
        Run(Button("Wheat"), Button("Select"));
        Assert.Equal(3, Application.loadedLevel);
        Run("wait 0.1");
        Assert.Equal(4, Application.loadedLevel);
        Assert.Equal("Player", Find("Tractor").tag);
    }
}
