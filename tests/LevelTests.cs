/*
 * Opens each level in wheat (mode 0) and rice (mode 1) through the host and drives its task with
 * host commands, checking the vehicle in use, the controls shown, task progress and the completion
 * report. Level indexes start at 0, while the GameAnalytics lines name them from 1, so level 0 is
 * reported as Level 1.
 */
using EVP;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests : HostTest
{
    static VehicleController Vehicle(string name) { return Find(name).GetComponent<VehicleController>(); }
    static Transform Target(int indicator) { return Find("Indicator" + indicator).GetComponent<PlayerTarget>().target; }
    /// <summary>
    /// GameObject.Find matches only objects active in the hierarchy, so this tells whether an
    /// object is currently shown.
    /// </summary>
    static bool Shown(string name) { return Find(name) != null; }

    [Fact]
    public void Driving()
    {
        Level(0, 0);
        GameObject tractor = Find("Tractor");
        Assert.Same(tractor.transform, Find("MainCamera").GetComponent<VehicleCameraController>().target);
        // One second of full throttle and steer must carry the tractor past z = 2; three seconds
        // in reverse give an engine pitch of 1.1, and the hand brake holds the tractor still.
        Run("click EventHandling VelocityInput 1", "click EventHandling SteerInput 1", "wait 1");
        Assert.True(tractor.transform.position.z > 2 && Vehicle("Tractor").steerInput > 0.5f);
        Assert.True(Source("Engine").volume > 0.3f);
        Run("click EventHandling VelocityInput -1", "wait 3");
        Assert.Equal(1.1f, Source("Engine").pitch);
        Run("click EventHandling HandBrake 1");
        Vector3 parked = tractor.transform.position;
        Run("wait 1");
        Assert.Equal(parked, tractor.transform.position);

        // Steering selection 1 follows tilt, an acceleration of -0.5 giving a steer input between
        // -0.5 and -0.45; selection 2 follows drag, 100 giving 0.5 and a release 0.
        Run(Button("1"), "tilt -0.5", "wait 2");
        Assert.Equal(1, DataStorage.SteeringSelection());
        Assert.True(Shown("Control4") && !Shown("Control1") && !Shown("Control2"));
        Assert.InRange(Vehicle("Tractor").steerInput, -0.5f, -0.45f);
        Run(Button("2"), "click EventHandling Drag 100", "wait 0.1");
        Assert.True(Shown("Control1") && Shown("Control5") && !Shown("Control4"));
        Assert.Equal("SteeringPressed2", Panel(0).transform.GetChild(2).GetComponent<Image>().sprite.name);
        Assert.Equal(0.5f, Vehicle("Tractor").steerInput);
        Run("click EventHandling Release");
        Assert.Equal(0f, Vehicle("Tractor").steerInput);
    }

    [Theory]
    [InlineData(3, "Harvester")]
    [InlineData(4, "Loader")]
    public void VehicleByLevel(int level, string player)
    {
        Level(0, level);
        Assert.Equal(player, GameObject.FindGameObjectWithTag("Player").name);
        // The harvester stands paused on the loading level 4 but not on the harvest level 3.
        Assert.Equal(level > 3, Find("Harvester").GetComponent<RigidbodyPause>().pause);
        Assert.Same(Find(player).transform, Find("MainCamera").GetComponent<VehicleCameraController>().target);
    }

    [Theory]
    [InlineData(0, 11, 100)]
    [InlineData(1, 21, 200)]
    public void Plough(int mode, int seconds, int points)
    {
        Level(mode, 0);
        Assert.Equal(Find("AttachPoint0").transform, Target(0));
        Run("click EventHandling TaskControlActive");
        Assert.True(Shown("CultivatorButton"));
        Run("click EventHandling Plough true", "click EventHandling VelocityInput 1", "wait 0.5", "enter TractorBody PloughField");
        Assert.True(DataStorage.is_plough && Shown("Cultivator") && !Shown("CultivatorButton"));
        // Ploughing ends at 11 seconds in wheat and 21 in rice; two seconds before, the fill is
        // between 0.8 and 0.99, and at the end the skid line has 100 or 200 points.
        Run("wait " + (seconds - 2));
        Assert.InRange(Find("ProgressFill").GetComponent<Image>().fillAmount, 0.8f, 0.99f);
        Run("wait 2");
        Assert.Equal(points, Find("Skid(Clone)").GetComponent<LineRenderer>().positions.Length);
        Assert.Contains("GameAnalytics Complete Level 1", output.ToString());
    }

    [Theory]
    [InlineData(0, 5)]
    [InlineData(1, 10)]
    public void Planting(int mode, int patches)
    {
        Level(mode, 1);
        string name = mode == 0 ? "WheatPatches" : "RicePatches";
        Assert.Equal("PatchMaterial0", Find(name).GetComponent<MeshRenderer>().material.name);
        Run("click EventHandling Planter true");
        for (int i = 0; i < patches - 1; i++) Run("enter TractorBody " + name + i);
        // All patches but one leave the fill at (n-1)/n, 4/5 = 0.8 for five wheat patches and 9/10
        // for ten rice ones; completion waits for the last patch, which is then removed.
        Assert.Equal((patches - 1f) / patches, Find("ProgressFill").GetComponent<Image>().fillAmount, 3);
        Assert.DoesNotContain("Complete", output.ToString());
        Run("enter TractorBody " + name + (patches - 1));
        Assert.Null(Find(name + (patches - 1)));
        Assert.Contains("GameAnalytics Complete Level 2", output.ToString());
    }

    [Theory]
    [InlineData(0, 0.7f)]
    [InlineData(1, 1.2f)]
    public void SprayFieldSetUp(int mode, float height)
    {
        Level(mode, 2);
        GameObject field = Find(mode == 0 ? "WheatField" : "RiceField");
        // The field sits at 0.7 in wheat and 1.2 in rice, its second child's collider is off, and
        // the patches carry material 1 or 2, one past the mode.
        Assert.Equal(height, field.transform.position.y);
        Assert.False(field.transform.GetChild(1).GetComponent<BoxCollider>().enabled);
        Assert.Equal("PatchMaterial" + (mode + 1), Find(mode == 0 ? "WheatPatches" : "RicePatches").GetComponent<MeshRenderer>().material.name);
        Run("click EventHandling Spray true", "enter TractorBody " + (mode == 0 ? "WheatPatches0" : "RicePatches0"));
        Assert.True(Shown("SprayParticles") && !Shown("SprayerButton"));
        Assert.True(Find("ProgressFill").GetComponent<Image>().fillAmount > 0);
    }

    [Theory]
    [InlineData(0, "HarvestParking")]
    [InlineData(1, "RiceHarvestParking")]
    public void Harvest(int mode, string parking)
    {
        Level(mode, 3);
        Assert.Equal(parking, Target(1).name);
        // The indicator to the parking is turned away from identity, and the roller turns once
        // harvesting is on.
        Assert.NotEqual(Quaternion.identity.w, Find("Indicator1").transform.rotation.w);
        Run("click EventHandling Harvesting true", "wait 0.1");
        Assert.NotEqual(1f, Find("Roller").transform.rotation.w);
        Run("enter " + parking + " HarvesterBody");
        Assert.Contains("GameAnalytics Complete Level 4", output.ToString());
    }

    [Theory]
    [InlineData(0, 0)]
    [InlineData(1, 1)]
    public void LoadingCrops(int mode, int firstStock)
    {
        Level(mode, 4);
        Assert.True(Shown("LoadIndicator0") && !Shown("Progress"));
        Assert.Equal("LoadCropsZone", Target(2).name);
        Run("enter LoaderBody LoadCropsZone");
        Assert.True(Shown("LoadCropsButton"));
        Run("exit LoaderBody LoadCropsZone");
        Assert.False(Shown("LoadCropsButton"));
        // Stocks fill in steps of two from firstStock: after 1.6 seconds the first shows but not
        // the next, after three more the one four on shows, and the loader is released and sent to
        // TrollyParking0.
        Run("enter LoaderBody LoadCropsZone", "click EventHandling LoadingCrops", "wait 1.6");
        Assert.True(Find("Loader").GetComponent<RigidbodyPause>().pause);
        Assert.True(Shown("Stock" + firstStock) && !Shown("Stock" + (firstStock + 2)) && !Shown("LoadIndicator0"));
        Assert.True(Shown("CropsParticles" + mode));
        Run("wait 3");
        Assert.True(Shown("Stock" + (firstStock + 4)) && !Shown("Stock" + (1 - firstStock)));
        Assert.False(Find("Loader").GetComponent<RigidbodyPause>().pause);
        Assert.Equal("TrollyParking0", Target(2).name);
        Run("enter TrollyParking0 LoaderBody");
        Assert.Contains("GameAnalytics Complete Level 5", output.ToString());
    }

    [Fact]
    public void DeliveryStartsLoadedAndFinishFails()
    {
        Level(0, 5);
        Assert.True(Shown("Stock0") && Shown("Stock2") && Shown("Stock4") && !Shown("Stock1"));
        Assert.Equal("TrollyParking1", Target(2).name);
        new GameObject("Rock").AddComponent<BoxCollider>();
        // A plain collider crossing the boundary must not throw; only the loader body crossing it
        // shows panel 3 and reports Fail Level 6.
        Run("enter Boundary Rock");
        Assert.DoesNotContain("Exception", output.ToString());
        Run("enter Boundary LoaderBody");
        Assert.True(Panel(3).activeSelf);
        Assert.Equal("Fail", Source("Sound").lastPlayed.name);
        Assert.Contains("GameAnalytics Fail Level 6", output.ToString());
    }
}
