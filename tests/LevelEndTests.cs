/*
 * Plays levels to their end through the host and checks what follows: the progress stored in
 * DataStorage, which Dialogues panel is active, the clip last played and the scene each button
 * loads. Panels are children of Dialogues taken by index, so the checks rest on that child order.
 */
using EVP;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelEndTests : HostTest
{
    static string Played() { return Source("Sound").lastPlayed?.name; }

    /// <summary>Completes the harvest level (index 3) after some seconds of play.</summary>
    static void Harvest(float seconds)
    {
        // Waiting first puts those seconds into the play time shown at the end; the harvester
        // entering the parking zone then completes the level.
        Run("wait " + seconds, "click EventHandling Harvesting true", "enter HarvestParking HarvesterBody");
    }

    [Fact]
    public void CompletionOrbitsThenShowsThePanel()
    {
        // With 3 stored as the wheat level reached, finishing level 3 raises it to 4; a stored 5
        // is left alone in the next test.
        DataStorage.WheatLevel(3);
        Level(0, 3);
        Harvest(125.7f);
        Assert.Equal(4, DataStorage.WheatLevel());
        GameObject camera = Find("MainCamera");
        Assert.False(camera.GetComponent<VehicleCameraController>().enabled);
        Vector3 start = Find("Harvester").transform.GetChild(1).position;
        // With its controller off, the camera must have moved away from the harvester child's
        // position after one second, and the end panel appears only once five more seconds have
        // passed.
        Run("wait 1");
        Assert.NotEqual(start, camera.transform.position);
        Assert.False(Panel(5).activeSelf);
        Run("wait 5");
        Assert.True(Panel(5).activeSelf);
        // 125.7 seconds of play show as 02:05: 125 whole seconds are 2 minutes and 5 seconds.
        Assert.Equal("02:05", Find("GameOverTime").GetComponent<Text>().text);
        Assert.Equal("Complete", Played());
        // Restart reloads scene 4, the one Level loads, and Next moves on to scene 2.
        Run(Button("Restart"), "wait 0.1");
        Assert.Equal(4, Application.loadedLevel);
        Run(Button("Next"));
        Assert.Equal(2, Application.loadedLevel);
    }

    [Fact]
    public void ReplayingAnEarlierLevelSavesNothing()
    {
        DataStorage.WheatLevel(5);
        Level(0, 3);
        Harvest(0.1f);
        Assert.Equal(5, DataStorage.WheatLevel());
        Run(Button("Home"));
        Assert.Equal(0, Application.loadedLevel);
    }

    [Fact]
    public void LastWheatLevelUnlocksRiceAndLastRiceLevelGivesPanel7()
    {
        DataStorage.WheatLevel(5);
        Level(0, 5);
        // The loader reaching TrollyParking1 ends the last wheat level and unlocks rice mode; the
        // last rice level shows panel 7 in place of panel 5.
        Run("enter TrollyParking1 LoaderBody", "wait 6");
        Assert.Equal(1, DataStorage.RiceMode());
        Run(Button("Next"));
        Assert.Equal(1, Application.loadedLevel);

        DataStorage.RiceLevel(5);
        Level(1, 5);
        Run("enter TrollyParking1 LoaderBody", "wait 6");
        Assert.True(Panel(7).activeSelf && !Panel(5).activeSelf);
        Assert.Equal(5, DataStorage.RiceLevel());
    }

    [Fact]
    public void RatingPromptOnLevel2UntilRated()
    {
        Level(0, 2);
        Run("click EventHandling ActivePanel 3");
        // Level 2's panel 3 also raises panel 6 until Rate stores a rating of 1, after which panel
        // 4 no longer brings it up.
        Assert.True(Panel(3).activeSelf && Panel(6).activeSelf);
        Assert.Equal("Fail", Played());
        Run(Button("Dismiss"));
        Assert.False(Panel(6).activeSelf);
        Run("click EventHandling ActivePanel 4", Button("Rate"));
        Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=com.example.tractorfarming", output.ToString());
        Assert.Equal(1, DataStorage.Rating());
        Assert.False(Panel(6).activeSelf);
        Run("click EventHandling ActivePanel 4");
        Assert.False(Panel(6).activeSelf);
    }

    [Fact]
    public void PauseAndResume()
    {
        Level(0, 3);
        Run(Button("Pause"));
        Assert.True(Panel(0).activeSelf);
        Assert.Equal(0, Time.timeScale);
        Assert.True(Source("Engine").volume < 0.01f);
        // Seventy seconds spent paused do not count towards the play time, so a harvest right
        // after resuming shows 00:00.
        Run("wait 70", Button("Resume"));
        Assert.False(Panel(0).activeSelf);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(0.25f, Source("Engine").volume, 2);
        Harvest(0.1f);
        Assert.Equal("00:00", Panel(5).transform.GetChild(0).GetComponent<Text>().text);
    }

    [Fact]
    public void ContinueByVideo()
    {
        Level(0, 3);
        Run("click EventHandling RewardedPanel 0");
        Assert.True(Panel(1).activeSelf);
        Run("click EventHandling PlayerStop true", Button("WatchVideo"));
        Assert.False(Panel(1).activeSelf);
        Assert.False(Find("Harvester").GetComponent<RigidbodyPause>().pause);
        Assert.Equal(RewardedVideoType.none, RewardedVideoReward.instance.m_rewardedVideoType);

        Run("click EventHandling RewardedPanel 0", Button("CancelVideo"));
        Assert.True(Panel(4).activeSelf && !Panel(1).activeSelf);
        Run("click EventHandling ActivePanel 2", "click EventHandling PlayerStop true", Button("Ok"));
        Assert.False(Panel(2).activeSelf);
        Assert.False(Find("Harvester").GetComponent<RigidbodyPause>().pause);
    }

    [Fact]
    public void TyresAndWaterMoveWhileTimeRuns()
    {
        Level(0, 0);
        Quaternion tyre = Find("TractorTyre").transform.rotation;
        float offset = Find("Water").GetComponent<Renderer>().material.mainTextureOffset.x;
        Run("wait 1");
        Assert.NotEqual(tyre, Find("TractorTyre").transform.rotation);
        // The water's texture offset moves by 0.5 over one second of play and stays fixed through
        // a second spent paused.
        Assert.Equal(offset + 0.5f, Find("Water").GetComponent<Renderer>().material.mainTextureOffset.x, 2);
        Run(Button("Pause"), "wait 1");
        offset = Find("Water").GetComponent<Renderer>().material.mainTextureOffset.x;
        Run("wait 1");
        Assert.Equal(offset, Find("Water").GetComponent<Renderer>().material.mainTextureOffset.x);
    }
}
