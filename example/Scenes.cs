// The scene builders, in build order: each makes only the objects that the scripts of its scene
// look up or are handed, with blank named sprites, clips and materials, as the Unity editor would
// have set them up.
using EVP;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// The engine holds back Awake and OnEnable while a builder runs and refreshes the root objects
    /// afterward, so every field set in these builders is in place before any script wakes.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, bool active = true)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform);
        go.SetActive(active);
        return go;
    }

    static T Asset<T>(string name) where T : Object, new() { return new T { name = name }; }

    static T[] Assets<T>(string name, int count) where T : Object, new()
    {
        T[] assets = new T[count];
        // Names are numbered from 0: ("SteeringPressed", 3) gives SteeringPressed0,
        // SteeringPressed1 and SteeringPressed2.
        for (int i = 0; i < count; i++) assets[i] = Asset<T>(name + i);
        return assets;
    }

    static AudioSource[] Sources(params string[] names)
    {
        AudioSource[] sources = new AudioSource[names.Length];
        // Each source sits on its own root object, in the order named, so scripts reach them by
        // index: in Level, 0 is Music, 1 Sound and 2 Engine.
        for (int i = 0; i < names.Length; i++) sources[i] = Make(names[i]).AddComponent<AudioSource>();
        return sources;
    }

    static GameObject[] Images(string name, int count, GameObject parent)
    {
        GameObject[] images = new GameObject[count];
        for (int i = 0; i < count; i++) (images[i] = Make(name + i, parent)).AddComponent<Image>();
        return images;
    }

    static GameObject Trigger(string name, GameObject parent, string tag = "Untagged", bool active = true)
    {
        GameObject go = Make(name, parent, active);
        go.tag = tag;
        go.AddComponent<BoxCollider>();
        return go;
    }

    /// <summary>Index 0 is the attached tool, index 1 the prompt to attach it; both start hidden.</summary>
    static GameObject[] Tool(string name, GameObject vehicle)
    {
        // The tool hangs under the vehicle and moves with it; the prompt is a root object.
        return new[] { Make(name, vehicle, false), Make(name + "Button", null, false) };
    }

    public static void MainMenu()
    {
        // Made and then removed from the scene as a prefab, so its DataStorage gets no Awake or
        // Start and GameObject.Find does not see it; the menu only receives the reference.
        GameObject data = new GameObject("DataStorage");
        data.AddComponent<DataStorage>();
        Engine.Prefab(data);
        Make("ConsoliAds").AddComponent<ConsoliAds>().appId = "com.example.tractorfarming";
        Make("PluginsInitialization").AddComponent<PluginsInitialization>();
        Make("RewardedVideoReward").AddComponent<RewardedVideoReward>();
        Make("IAP").AddComponent<PurchaseHandler>();

        MainMenu menu = Make("EventHandling").AddComponent<MainMenu>();
        menu.data_storage = data;
        // Index 0 is the settings panel and 1 the exit one; both start hidden, and the steering
        // images and sliders below are made under the settings panel, so they stay inactive in the
        // hierarchy until it is shown.
        menu.dialogues = new[] { Make("SettingDialogue", null, false), Make("ExitDialogue", null, false) };
        menu.setting_btns = Images("Steering", 3, menu.dialogues[0]);
        menu.setting_btn_unpressed = Assets<Sprite>("SteeringUnpressed", 3);
        menu.setting_btn_pressed = Assets<Sprite>("SteeringPressed", 3);
        menu.audio_source = Sources("Music", "Sound");
        menu.button_clip = Asset<AudioClip>("ButtonClick");
        menu.music_slider = Make("MusicSlider", menu.dialogues[0]).AddComponent<Slider>();
        // The listener drops the new value and calls MusicVolume with no arguments; the sound
        // slider below is wired the same way to Soundvolume.
        menu.music_slider.onValueChanged.AddListener(value => menu.MusicVolume());
        menu.sound_slider = Make("SoundSlider", menu.dialogues[0]).AddComponent<Slider>();
        menu.sound_slider.onValueChanged.AddListener(value => menu.Soundvolume());

        // Image, Button and UHIAPSimplifier share one object, so "click RemoveAds" invokes this
        // Button.
        GameObject remove_ads = Make("RemoveAds");
        remove_ads.AddComponent<Image>();
        remove_ads.AddComponent<Button>();
        remove_ads.AddComponent<UHIAPSimplifier>();
        menu.remove_ad_btn = remove_ads;
    }

    public static void ModeSelection()
    {
        // Each scene's controller sits on an object named EventHandling; the previous one was a
        // root object, so loading destroyed it before this builder ran.
        ModeSelection mode = Make("EventHandling").AddComponent<ModeSelection>();
        mode.video_btn = Make("RiceVideo");
        mode.audio_source = Sources("Music", "Sound");
        mode.button_clip = Asset<AudioClip>("ButtonClick");
    }

    public static void LevelSelection()
    {
        LevelSelection selection = Make("EventHandling").AddComponent<LevelSelection>();
        selection.mode_name = Make("ModeName").AddComponent<Image>();
        // Index 0 is the wheat sprite and 1 the rice one, in the same order as the wheat and rice
        // objective arrays below.
        selection.mode_sprites = new[] { Asset<Sprite>("WheatMode"), Asset<Sprite>("RiceMode") };
        selection.levels = Images("Level", 6, null);
        // Each level image gets a child Image named after it, Level0Status through Level5Status;
        // the six levels match the six pressed and unpressed sprites and the six objectives per
        // mode.
        foreach (GameObject level in selection.levels) Make(level.name + "Status", level).AddComponent<Image>();
        selection.level_unpressed = Assets<Sprite>("LevelUnpressed", 6);
        selection.level_pressed = Assets<Sprite>("LevelPressed", 6);
        selection.level_status = new[] { Asset<Sprite>("VideoUnlock"), Asset<Sprite>("Locked") };
        selection.objective = Make("Objective").AddComponent<Text>();
        selection.wheat_objective = new[] { "Plough the wheat field", "Plant the wheat", "Spray the wheat", "Harvest the wheat", "Load the wheat", "Deliver the wheat" };
        selection.rice_objective = new[] { "Plough the rice field", "Plant the rice", "Spray the rice", "Harvest the rice", "Load the rice", "Deliver the rice" };
        selection.audio_source = Sources("Music", "Sound");
        selection.button_clip = Asset<AudioClip>("ButtonClick");
    }

    public static void Loading()
    {
        Make("Loading").AddComponent<LoadingScene>();
    }

    /// <summary>The level scene, set up for DataStorage.current_level and current_mode by the
    /// scripts themselves.</summary>
    public static void Level()
    {
        GameObject handling = Make("EventHandling");
        // All level scripts share one object, so any of them can reach the others with
        // GetComponent.
        GameManager manager = handling.AddComponent<GameManager>();
        VehicleControl vehicle_control = handling.AddComponent<VehicleControl>();
        SoundManager sound = handling.AddComponent<SoundManager>();
        TimeSystem time = handling.AddComponent<TimeSystem>();
        ProgressBar progress = handling.AddComponent<ProgressBar>();
        TaskControls tasks = handling.AddComponent<TaskControls>();
        TargetsHandling targets = handling.AddComponent<TargetsHandling>();
        handling.AddComponent<CameraControl>();
        handling.AddComponent<SteeringWheel>();

        GameObject camera = Make("MainCamera");
        // The MainCamera tag is what Camera.main, used by CameraControl, looks for.
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        camera.AddComponent<VehicleCameraController>();
        // Disabled, so Frame calls no Update on it until a script enables it.
        camera.AddComponent<RotateCamera>().enabled = false;

        // Controls: children 1-3 for buttons, 4 for tilt, 5 for the wheel; dialogues: panels 0-7.
        manager.generic_controls = Make("GenericControls");
        manager.vehicle_controls = Make("VehicleControls");
        for (int i = 0; i < 6; i++) Make("Control" + i, manager.vehicle_controls);
        manager.vehicle_control = vehicle_control;
        manager.dialogues = Make("Dialogues");
        // Eight panels, all hidden; Panel0 is the pause panel, which takes the steering images and
        // both sliders, and Panel5 takes the game-over time text.
        for (int i = 0; i < 8; i++) Make("Panel" + i, manager.dialogues, false);
        GameObject pause = manager.dialogues.transform.GetChild(0).gameObject;
        manager.pause_btns = Images("PauseSteering", 3, pause);
        manager.pause_btn_unpressed = Assets<Sprite>("SteeringUnpressed", 3);
        manager.pause_btn_pressed = Assets<Sprite>("SteeringPressed", 3);
        time.game_over_time = Make("GameOverTime", manager.dialogues.transform.GetChild(5).gameObject).AddComponent<Text>();

        sound.audio_source = Sources("Music", "Sound", "Engine");
        sound.clips = new[] { Asset<AudioClip>("ButtonClick"), Asset<AudioClip>("Collision"), Asset<AudioClip>("Complete"),
            Asset<AudioClip>("Fail"), Asset<AudioClip>("Clip4"), Asset<AudioClip>("Alert") };
        sound.music_slider = Make("MusicSlider", pause).AddComponent<Slider>();
        sound.music_slider.onValueChanged.AddListener(value => sound.MusicVolume());
        sound.sound_slider = Make("SoundSlider", pause).AddComponent<Slider>();
        sound.sound_slider.onValueChanged.AddListener(value => sound.Soundvolume());
        // Index 2 is the Engine source, so SoundManager and VehicleControl act on the same
        // AudioSource.
        vehicle_control.audio_source = sound.audio_source[2];

        progress.progress_bar_parent = Make("Progress");
        progress.progress_bar = Make("ProgressFill", progress.progress_bar_parent).AddComponent<Image>();
        progress.progress_bar.fillAmount = 0;

        // Vehicles: child 0 is the body that touches the triggers; the tractor's shows on levels 0-2.
        string[] names = { "Tractor", "Harvester", "Loader" };
        vehicle_control.vehicles = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            GameObject vehicle = vehicle_control.vehicles[i] = Make(names[i]);
            // Vehicles stand 20 apart on x: Tractor at 0, Harvester at 20, Loader at 40.
            vehicle.transform.position = new Vector3(20 * i, 0, 0);
            // The controller starts disabled, so the vehicle gets no Update and does not move
            // until a script turns it on.
            vehicle.AddComponent<VehicleController>().enabled = false;
            vehicle.AddComponent<RigidbodyPause>();
            vehicle.AddComponent<Rigidbody>();
            // The body is made as the first child of each vehicle, which the GetChild(0) calls
            // below rely on; it starts inactive only for the Tractor (i == 0).
            Make(names[i] + "Body", vehicle, i != 0).AddComponent<BoxCollider>();
            // The view point sits 5 up and 10 behind its vehicle, so the Loader's is at (40, 5,
            // -10).
            Make("LastView", vehicle).transform.position = new Vector3(20 * i, 5, -10);
            Make(names[i] + "Tyre", vehicle).AddComponent<TyreMove>();
        }
        GameObject tractor = vehicle_control.vehicles[0], loader = vehicle_control.vehicles[2];
        vehicle_control.vehicle_pos = new[] { Make("HarvesterParked0"), Make("HarvesterParked1") };
        vehicle_control.tractor_positions = new[] { Make("TractorStart0"), Make("TractorStart1"), Make("TractorStart2") };
        // Tractor start points step back 10 on z: (0,0,0), (0,0,-10) and (0,0,-20).
        for (int i = 0; i < 3; i++) vehicle_control.tractor_positions[i].transform.position = new Vector3(0, 0, -10 * i);
        Make("Roller", vehicle_control.vehicles[1]).AddComponent<HarvestingRoller>();

        GameObject skid = new GameObject("Skid");
        skid.AddComponent<LineRenderer>();
        // Skid is kept out of the scene as a prefab, then handed to the tractor body's
        // TractorCollision.
        Engine.Prefab(skid);
        tractor.transform.GetChild(0).gameObject.AddComponent<TractorCollision>().prefab = skid;

        tasks.cultivatior = Tool("Cultivator", tractor);
        tasks.planter = Tool("Planter", tractor);
        tasks.spray = Tool("Sprayer", tractor);
        tasks.harvesting = Tool("Header", vehicle_control.vehicles[1]);
        tasks.plough = Make("PloughBlade", tractor);
        tasks.planter_particles = Make("PlanterParticles", tractor, false);
        tasks.spray_particles = Make("SprayParticles", tractor, false);
        tasks.materials = Assets<Material>("PatchMaterial", 3);
        // Attach points are hidden root objects; they also serve as the first three targets below.
        tasks.attaching_point = new[] { Make("AttachPoint0", null, false), Make("AttachPoint1", null, false), Make("AttachPoint2", null, false) };

        // Fields, patches and triggers; the load-crops zone stands alone, the others under Triggers.
        GameObject triggers = Make("Triggers");
        Trigger("PloughField", triggers, "Cultivation");
        tasks.fields = new[] { Make("WheatField", null, false), Make("RiceField", null, false) };
        tasks.patches = new[] { Make("WheatPatches"), Make("RicePatches") };
        for (int mode = 0; mode < 2; mode++)
        {
            // Each field gets two crop triggers as children, e.g. WheatFieldCrop0 and
            // WheatFieldCrop1; the fields start hidden, so the triggers do too.
            for (int i = 0; i < 2; i++) Trigger(tasks.fields[mode].name + "Crop" + i, tasks.fields[mode]);
            tasks.patches[mode].AddComponent<MeshRenderer>();
            // Patch count is 5 + 5 * mode: 5 for WheatPatches (WheatPatches0-4) and 10 for
            // RicePatches (RicePatches0-9), all tagged Planting.
            for (int i = 0; i < 5 + 5 * mode; i++) Trigger(tasks.patches[mode].name + i, tasks.patches[mode], "Planting");
        }
        GameObject load_crops = Trigger("LoadCropsZone", null, "LoadCrops");
        GameObject harvest_parking = Trigger("HarvestParking", triggers), rice_parking = Trigger("RiceHarvestParking", triggers);
        // Both trolly parkings start hidden; index 1 is also the last target and index 0 the
        // parking target.
        tasks.trolly_parking = new[] { Trigger("TrollyParking0", triggers, "Untagged", false), Trigger("TrollyParking1", triggers, "Untagged", false) };
        GameObject boundary = Trigger("Boundary", triggers, "Finish");
        // Five triggers get Parking, the boundary tagged Finish among them; the plough field,
        // crops, patches and load zone do not.
        foreach (GameObject parking in new[] { harvest_parking, rice_parking, tasks.trolly_parking[0], tasks.trolly_parking[1], boundary })
            parking.AddComponent<Parking>();

        tasks.loading_crops_btn = Make("LoadCropsButton", null, false);
        // The loader's body (child 0) and TaskControls hold the same hidden button object.
        loader.transform.GetChild(0).gameObject.AddComponent<LoadingCrops>().loading_crops_btn = tasks.loading_crops_btn;
        // One array is stored in both fields, so a change made through either is seen through the
        // other.
        tasks.loading_indicator = tasks.loading_crops_indicator = new[] { Make("LoadIndicator0", null, false), Make("LoadIndicator1", null, false) };
        tasks.loading_crops_particle = new[] { Make("CropsParticles0", null, false), Make("CropsParticles1", null, false) };
        tasks.stock = new GameObject[6];
        for (int i = 0; i < 6; i++) tasks.stock[i] = Make("Stock" + i, loader, false);

        targets.indicators = new GameObject[3];
        for (int i = 0; i < 3; i++) (targets.indicators[i] = Make("Indicator" + i, null, false)).AddComponent<PlayerTarget>();
        // Targets in order: the three attach points, the harvest parking, the load zone and trolly
        // parking 1.
        targets.first_target = new[] { tasks.attaching_point[0].transform, tasks.attaching_point[1].transform, tasks.attaching_point[2].transform,
            harvest_parking.transform, load_crops.transform, tasks.trolly_parking[1].transform };
        targets.rice_target = rice_parking.transform;
        targets.parking = tasks.trolly_parking[0].transform;
        // x = 10i - 25 spreads them along z = 40 at -25, -15, -5, 5, 15 and 25; the rice parking
        // is set to 30, just past the last.
        for (int i = 0; i < 6; i++) targets.first_target[i].position = new Vector3(10 * i - 25, 0, 40);
        rice_parking.transform.position = new Vector3(30, 0, 40);

        GameObject water = Make("Water");
        water.AddComponent<MeshRenderer>();
        water.AddComponent<Water>();
    }
}
