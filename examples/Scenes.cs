/*
 * Builds a game's scene content in code, in two stages. The constructor makes the shared prefabs
 * once: the progress holder with two separate fresh Progress records, the object base holding four
 * carried items, the sound wave, and two labyrinth exits. It then registers each scene name with a
 * builder delegate. When the host loads a scene, that scene's builder runs and creates the scene's
 * objects, reading the prefabs, mixer and profiles kept on this instance. Level is the core
 * builder: the Intro, Himinn and labyrinth scenes all start from it. Labyrinth then looks up
 * objects Level made, so Level must run first.
 */
using System.Collections.Generic;
using Cinemachine;
using Cinemachine.PostFX;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.EventSystems;
using UnityEngine.PostProcessing;
using UnityEngine.UI;
using UnityStandardAssets.Cameras;

/// <summary>
/// The build list and, for each scene, the objects it holds, built in code as the scene file would
/// hold them, with the fields and button events a scene wires. Art and sound are blank placeholders.
/// </summary>
public class Scenes
{
    public GameObject SaverPrefab;
    public GameObject BasePrefab;
    public GameObject SoundWavePrefab;
    public GameObject DeathParticlePrefab;
    public GameObject LabyrinthLoaderPrefab;
    public GameObject OutOfLabyrinthLoaderPrefab;
    /// <summary>
    /// One mixer instance is handed to the main menu, the pause menu and both settings panels, so
    /// volume changes made in any of them act on the same object.
    /// </summary>
    public AudioMixer Mixer = new AudioMixer();
    /// <summary>
    /// The same profile goes to the main camera's PostProcessingBehaviour and to the virtual
    /// camera's CinemachinePostFX in every level. An edit to it shows through both.
    /// </summary>
    public PostProcessingProfile CameraProfile = ScriptableObject.CreateInstance<PostProcessingProfile>();
    /// <summary>
    /// Three profiles in one array, which every level's Spawn_Position receives as the same array.
    /// Field initializers run before the constructor body, so these exist before any scene builder
    /// can run.
    /// </summary>
    public PostProcessingProfile[] WorldProfiles = { ScriptableObject.CreateInstance<PostProcessingProfile>(), ScriptableObject.CreateInstance<PostProcessingProfile>(), ScriptableObject.CreateInstance<PostProcessingProfile>() };

    /// <summary>Each location's spawn spot at its LabyrinthSpawn marker, where a return from the
    /// labyrinth comes back.</summary>
    public const int LabyrinthSpawnSpot = 2;

    /// <summary>
    /// Runs once; `Program` discards the instance after construction. The scene delegates
    /// registered below are instance lambdas and method groups, so the host's copies keep this
    /// object and its prefab fields reachable for every later scene load.
    /// </summary>
    public Scenes(Host host)
    {
        SaverPrefab = host.Prefab("GameData");
        SaverPrefab.tag = "Progress";
        GameData_Saver saver = SaverPrefab.AddComponent<GameData_Saver>();
        // DefaultProgressData and LocalProgressData each get their own NewProgress() call, so they
        // share no lists. Writing into the local record's lists leaves the defaults unchanged.
        saver.DefaultProgressData = NewProgress();
        saver.LocalProgressData = NewProgress();
        SaverPrefab.AddComponent<UnlockAchievement>().CurrentAchievment = Achievement.ACH_WORLDHAZARD;
        SaverPrefab.AddComponent<Achievments>();

        BasePrefab = host.Prefab("Objects_Base");
        BasePrefab.tag = "Objects_Base";
        BasePrefab.AddComponent<Objects_Database>();
        // Item places each one under BasePrefab at the given spot and returns its component, so
        // the bomb and beetle below can be configured further on the returned value.
        Item<CommonObject>(host, "small_gear", "Intro", new Vector3(3f, 0.5f, 3f));
        Item<CommonObject>(host, "big_gear", "Himinn", new Vector3(3f, 0.5f, 3f));
        Item<Umbrella_Shield>(host, "Umbrella", "Intro", new Vector3(-3f, 0.5f, 3f)).ActivatableObject = true;
        AntiFlegma_Bomb bomb = Item<AntiFlegma_Bomb>(host, "AntiBomb", "Intro", new Vector3(3f, 0.5f, -3f));
        bomb.ActivatableObject = true;
        // The explosion trigger is tagged AntiFlegma and starts disabled, and the blast object
        // starts inactive. A freshly spawned bomb therefore has neither an active trigger nor
        // visible particles until something switches them on.
        bomb.TriggerExplosion = PrefabPart(host, "Explosion", bomb.transform).AddComponent<SphereCollider>();
        bomb.TriggerExplosion.gameObject.tag = "AntiFlegma";
        bomb.TriggerExplosion.isTrigger = true;
        bomb.TriggerExplosion.enabled = false;
        bomb.Particles = new[] { PrefabPart(host, "Blast", bomb.transform) };
        bomb.Particles[0].SetActive(false);
        // The counter is added to the object and then fetched back with GetComponent to set its
        // threshold. That works only while the bomb carries a single UniversalACH_Counter.
        bomb.gameObject.AddComponent<UniversalACH_Counter>().PlayerPrefsID = "AntiBombCounter";
        bomb.GetComponent<UniversalACH_Counter>().TriggerAmount = 5;
        bomb.gameObject.AddComponent<UnlockAchievement>().CurrentAchievment = Achievement.ACH_BOMB;
        Beetle_CommonObject beetle = Item<Beetle_CommonObject>(host, "Beetle", "Intro", new Vector3(-3f, 0.5f, -3f));
        beetle.ActivatableObject = true;
        beetle.tag = "Beetle";
        beetle.gameObject.AddComponent<UnityEngine.AI.NavMeshAgent>();
        GameObject beetleIndicator = PrefabPart(host, "Aware Indicator", beetle.transform);
        beetleIndicator.AddComponent<Animator>();
        beetleIndicator.AddComponent<AudioSource>();
        beetleIndicator.AddComponent<Aware_Indicator>();
        beetle.gameObject.AddComponent<Beetle>().PauseTime = 5f;

        SoundWavePrefab = host.Prefab("SoundWave");
        SoundWavePrefab.tag = "SoundWave";
        SoundWavePrefab.AddComponent<SphereCollider>().isTrigger = true;
        SoundWavePrefab.AddComponent<SoundWave>();

        DeathParticlePrefab = host.Prefab("Death Particle");
        // Two exits built the same way. The first leads to the Labirinth scene. The second leads
        // to FromLab and is then marked as a bad return to the labyrinth spawn spot, matching the
        // labyrinth's own Bad Exit. Player_Movement receives both.
        LabyrinthLoaderPrefab = LoaderPrefab(host, "Labyrinth Loader", "Labirinth");
        OutOfLabyrinthLoaderPrefab = LoaderPrefab(host, "Out Of Labyrinth Loader", "FromLab");
        OutOfLabyrinthLoaderPrefab.GetComponent<Scene_Loader>().ReturnFromLabyrinth = true;
        OutOfLabyrinthLoaderPrefab.GetComponent<Scene_Loader>().BadReturn = true;
        // Spot 2 indexes Spawn_Position.Part_According_Spawn. In Level that array is { Spawn 0,
        // Spawn 1, labyrinthSpawn }, so index 2 lands on the LabyrinthSpawn marker at (0, 1, 0).
        OutOfLabyrinthLoaderPrefab.GetComponent<Scene_Loader>().NextSpawnSpot = LabyrinthSpawnSpot;

        host.SetScreen(new Resolution { width = 1920, height = 1080 }, new Resolution { width = 1280, height = 720 }, new Resolution { width = 1920, height = 1080 });
        // Main_Menu is registered first because Program loads scene 0. Each lambda runs only when
        // its scene loads. Intro's exit leads to Himinn and Himinn's leads back to Intro, so the
        // two locations form a loop.
        host.AddScene("Main_Menu", MainMenu);
        host.AddScene("Intro", () =>
        {
            Level("Himinn");
            GearPlace();
            Nuts("Intro", new Vector3(10f, 0.5f, 10f), new Vector3(12f, 0.5f, 10f));
        });
        host.AddScene("InterloadingScene", () => Make("InterLoader").AddComponent<InterLoader>());
        host.AddScene("Labirinth", Labyrinth);
        host.AddScene("Outro", () => Make("Outro").AddComponent<LoadMainMenuAfterOutro>());
        host.AddScene("Himinn", () => Level("Intro"));
    }

    /// <summary>A scene exit made at the robot's feet, which takes it to another location.</summary>
    static GameObject LoaderPrefab(Host host, string name, string location)
    {
        // The trigger collider lets the robot enter the loader. NextLocationName is the scene name
        // the loader targets, here either Labirinth or FromLab.
        GameObject loader = host.Prefab(name);
        loader.AddComponent<BoxCollider>().isTrigger = true;
        loader.AddComponent<Scene_Loader>().NextLocationName = location;
        return loader;
    }

    static GameObject PrefabPart(Host host, string name, Transform parent)
    {
        // The part is created through the host as a prefab and then reparented, so whole subtrees
        // (bomb explosion, beetle indicator, item flare) are built as children of the prefab that
        // owns them.
        GameObject part = host.Prefab(name);
        part.transform.SetParent(parent);
        return part;
    }

    /// <summary>A carried item in the object base: pickup trigger, body, flare, sound, and its record's
    /// defaults.</summary>
    T Item<T>(Host host, string id, string location, Vector3 position) where T : CommonObject
    {
        // Parented under BasePrefab, so every item travels with the object base that the
        // persistence checker spawns in each level.
        GameObject item = PrefabPart(host, id, BasePrefab.transform);
        // Set after parenting, as a world position. The same value goes into DefaultPos below, so
        // the item's default and starting spot agree.
        item.transform.position = position;
        item.AddComponent<Rigidbody>();
        item.AddComponent<SphereCollider>().isTrigger = true;
        item.AddComponent<BoxCollider>();
        item.AddComponent<AudioSource>();
        item.AddComponent<Animator>();
        PrefabPart(host, "Flare", item.transform).AddComponent<LensFlare>();
        T common = item.AddComponent<T>();
        common.ID = id;
        // Every item gets the same Unique_NUM "1". Items are told apart by ID together with this
        // number.
        common.Unique_NUM = "1";
        common.CurrentLocationName = location;
        common.DefaultLocation = location;
        common.DefaultPos = position;
        return common;
    }

    public static Progress NewProgress()
    {
        // Each call builds new lists: three zeros each for upgrades, progress and skin. Callers
        // may therefore mutate one record without touching another.
        return new Progress
        {
            Location = "Intro",
            ReturnLocationFromLabyrinth = "",
            RobotUpgrade = new List<int> { 0, 0, 0 },
            GameProgress = new List<int> { 0, 0, 0 },
            Skin = new List<int> { 0, 0, 0 },
            SSAO = true,
            MotionBlur = true
        };
    }

    public static GameObject Make(string name, Transform parent = null, string tag = null)
    {
        GameObject go = new GameObject(name);
        // With no parent the object stays at the scene root. With no tag it keeps the default tag.
        if (parent != null)
        {
            go.transform.SetParent(parent);
        }
        if (tag != null)
        {
            go.tag = tag;
        }
        return go;
    }

    static T Make<T>(string name, Transform parent) where T : Component
    {
        return Make(name, parent).AddComponent<T>();
    }

    static Button MakeButton(string name, Transform parent, UnityEngine.Events.UnityAction onClick)
    {
        Button button = Make<Button>(name, parent);
        // The listener is a runtime delegate. When a method group of a component is passed, the
        // button calls that exact component instance, for example the MainMenuMaster made in the
        // same builder.
        button.onClick.AddListener(onClick);
        return button;
    }

    static Slider MakeSlider(string name, Transform parent, float min, float max)
    {
        Slider slider = Make<Slider>(name, parent);
        slider.minValue = min;
        slider.maxValue = max;
        return slider;
    }

    static CanvasGroup MakeGroup(string name, Transform parent, float alpha = 1f)
    {
        CanvasGroup group = Make<CanvasGroup>(name, parent);
        // Defaults to fully visible. Panels and tip groups pass 0 so they start hidden.
        group.alpha = alpha;
        return group;
    }

    static AudioFX Sound()
    {
        AudioFX fx = ScriptableObject.CreateInstance<AudioFX>();
        // One empty clip in the array and full volume, so code that picks from Audio_clip always
        // finds an element.
        fx.Audio_clip = new[] { new AudioClip() };
        fx.Volume = 1f;
        return fx;
    }

    /// <summary>The checker that spawns the progress holder and the object base (if it has one) when
    /// they are missing.</summary>
    void Persistence(GameObject objectBase)
    {
        // Root-level object with no parent. Levels pass BasePrefab here, while the menu passes
        // null.
        Data_PersistenceChecker checker = Make<Data_PersistenceChecker>("Data_PersistenceChecker", null);
        checker.DataSaverObj = SaverPrefab;
        checker.ObjDatabase = objectBase;
    }

    /// <summary>The menu keeps no object base: its checker spawns only the progress holder.</summary>
    void MainMenu()
    {
        Persistence(null);
        Make<Input_Determinant>("Input_Determinant", null);
        // Tagged EventSystem and given the component, so UI navigation and button selection have
        // an event system in the menu scene. Level does the same.
        Make("EventSystem", null, "EventSystem").AddComponent<EventSystem>();

        GameObject canvas = Make("MenuCanvas");
        canvas.AddComponent<Canvas>();
        canvas.AddComponent<CanvasGroup>();
        MainMenuMaster menu = Make<MainMenuMaster>("Menu", canvas.transform);
        menu.MainMenu = true;
        menu.Main_mixer = Mixer;
        menu.BlackScreen = Make<Animator>("BlackScreen", canvas.transform);
        // Each button calls a method on this menu's MainMenuMaster. New Game is also the first
        // selected button, and Continue and Settings are kept on the menu as references.
        menu.ContinueButton = MakeButton("Continue", menu.transform, menu.LoadLastChapter);
        menu.FirstButtonToSelect = MakeButton("New Game", menu.transform, menu.NewGame).gameObject;
        menu.SettingsButton = MakeButton("Settings", menu.transform, menu.OpenSettings);
        MakeButton("Exit", menu.transform, menu.Exit);

        GameObject settingsCanvas = Make("SettingsCanvas");
        settingsCanvas.AddComponent<Canvas>();
        settingsCanvas.AddComponent<CanvasGroup>();
        // The whole settings canvas is the SettingsGroup that OpenSettings and CloseSettings work
        // on. Back and Clear Data sit on that canvas beside the settings panel.
        menu.SettingsGroup = settingsCanvas;
        SettingsPanel(settingsCanvas.transform, true);
        MakeButton("Back", settingsCanvas.transform, menu.CloseSettings);
        MakeButton("Clear Data", settingsCanvas.transform, menu.ClearData);
    }

    /// <summary>The settings controls, each wired to the Settings method its event calls.</summary>
    Settings SettingsPanel(Transform parent, bool mainMenu)
    {
        Settings settings = Make<Settings>("Settings", parent);
        settings.MainMenu = mainMenu;
        settings.MixerGroup = Mixer;
        settings.SSAO = Toggle("SSAO", settings, "SSAO");
        settings.MotionBlurTogle = Toggle("Motion Blur", settings, "Motion");
        settings.VolumetricLight = Toggle("Volumetric Light", settings, "VolumeLight");
        settings.DOF = Toggle("Depth Of Field", settings, "DOF");
        settings.CameraInvert = Toggle("Invert Camera", settings, "Invert");
        settings.MusicS = MakeSlider("Music", settings.transform, -80f, 20f);
        // Slider listeners ignore the new value and call the Settings update methods, which read
        // the slider fields set on the component themselves.
        settings.MusicS.onValueChanged.AddListener(value => settings.UpdateMusic());
        settings.FXSlider = MakeSlider("FX", settings.transform, -80f, 20f);
        settings.FXSlider.onValueChanged.AddListener(value => settings.UpdateFX());
        settings.CamSpeed = MakeSlider("Camera Speed", settings.transform, 0.5f, 5f);
        // Camera speed is both applied and saved on each change, in that order.
        settings.CamSpeed.onValueChanged.AddListener(value =>
        {
            settings.UpdateCameraSpeed();
            settings.SaveCamSpeed();
        });
        string[] languages = { "English", "Russian", "German", "Chinese", "French" };
        for (int i = 0; i < languages.Length; i++)
        {
            // The copy is needed because C# for loops share one variable across iterations.
            // Without it every language button would call SetLanguage(5), the value i holds after
            // the loop.
            int index = i;
            MakeButton(languages[i], settings.transform, () => settings.SetLanguage(index));
        }

        Slider quality = MakeSlider("Quality", settings.transform, 0f, 5f);
        // DetailQuality sits on the slider's own object, and its text is a sibling under the
        // settings. Each change calls UnpdateQualityLevel.
        DetailQuality detail = quality.gameObject.AddComponent<DetailQuality>();
        detail.QualityLevel = Make<Text>("Quality Level", settings.transform);
        quality.onValueChanged.AddListener(value => detail.UnpdateQualityLevel());

        Slider resolution = MakeSlider("Resolution", settings.transform, 0f, 1f);
        // The resolution slider runs from 0 to 1. Moving it only updates the text; ApplyResolution
        // runs from the separate button.
        Resolutions_Menu resolutions = resolution.gameObject.AddComponent<Resolutions_Menu>();
        resolutions.ResolutionText = Make<Text>("Resolution Text", settings.transform);
        resolution.onValueChanged.AddListener(value => resolutions.UpdateResolutionText());
        MakeButton("Apply Resolution", settings.transform, resolutions.ApplyResolution);
        return settings;
    }

    static Toggle Toggle(string name, Settings settings, string id)
    {
        Toggle toggle = Make<Toggle>(name, settings.transform);
        // Every toggle calls UpdateCondition with its own id string rather than the new bool, so
        // the id, not the toggle's name, selects what changes. For example, Motion Blur passes
        // "Motion".
        toggle.onValueChanged.AddListener(on => settings.UpdateCondition(id));
        return toggle;
    }

    /// <summary>A playable location: persistence, cameras, the HUD canvas with its pause menu, the robot
    /// on the ground at its spawn spots, a photo booth and the exit to the next location.</summary>
    void Level(string nextLocation)
    {
        // Unlike the menu, levels pass the object base, so the checker can spawn both holders.
        Persistence(BasePrefab);
        Make<Input_Determinant>("Input_Determinant", null);
        Make("EventSystem", null, "EventSystem").AddComponent<EventSystem>();
        Make<Enemies_Director>("Enemies_Director", null);
        Object_Pool pool = Make("Pool", null, "Pool").AddComponent<Object_Pool>();
        pool.SoundWavePrefab = SoundWavePrefab;
        GameObject ground = Make("Ground");
        ground.transform.position = new Vector3(0f, -0.5f, 0f);
        // A 400×1×400 box centred at y = −0.5 spans y −1 to 0. Its top face at y = 0 is the floor
        // the robot stands on, and x and z run from −200 to 200, which covers the exits at x =
        // ±30.
        ground.AddComponent<BoxCollider>().size = new Vector3(400f, 1f, 400f);
        Make("UICamera", null, "UICamera").AddComponent<Camera>().enabled = false;
        Transform labyrinthSpawn = Make("LabyrinthSpawn", null, "LabyrinthSpawn").transform;
        labyrinthSpawn.position = new Vector3(0f, 1f, 0f);
        labyrinthSpawn.gameObject.AddComponent<LabyrinthSpawn>();
        GameObject deadZone = Make("Dead Zone", null, "DeadZone");
        deadZone.transform.position = new Vector3(0f, -50f, 0f);
        // A trigger 50 units under the floor, tagged DeadZone, for anything that falls off the
        // ground.
        deadZone.AddComponent<BoxCollider>().isTrigger = true;

        GameObject mainCamera = Make("Main Camera", null, "MainCamera");
        mainCamera.AddComponent<Camera>();
        mainCamera.AddComponent<SphereCollider>().isTrigger = true;
        // The shared CameraProfile goes here and on the virtual camera's PostFX below.
        mainCamera.AddComponent<PostProcessingBehaviour>().profile = CameraProfile;
        mainCamera.AddComponent<VolumetricLightRenderer>();
        GlitchEffect glitch = mainCamera.AddComponent<GlitchEffect>();
        mainCamera.AddComponent<Camera_Settings_Getter>();

        GameObject rig = Make("CameraRig", null, "Camera");
        rig.AddComponent<Rigidbody>().useGravity = false;
        rig.AddComponent<Animator>();
        rig.AddComponent<FreeLookCam>();
        rig.AddComponent<ProtectCameraFromWallClip>();
        // Camera_Follow is given the GlitchEffect that lives on the main camera, linking the rig
        // to that effect.
        rig.AddComponent<Camera_Follow>().geffect = glitch;
        GameObject vcam = Make("Virtual Camera", rig.transform);
        vcam.AddComponent<CinemachineVirtualCamera>();
        vcam.AddComponent<CinemachineBasicMultiChannelPerlin>();
        vcam.AddComponent<CinemachinePostFX>().m_Profile = CameraProfile;
        vcam.AddComponent<StaticVirtualCameraPosition>();

        // The HUD must be built in the same scene as the player; both are made before the spawn
        // points that follow.
        Hud();
        Player();

        Spawn_Position spawn = Make<Spawn_Position>("Spawn_Position", null);
        spawn.IndexOfMechanismReload = -1;
        // Order matters here: indices 0 and 1 are new spots at (0, 1, 0) and (20, 1, 0), and index
        // 2 is the LabyrinthSpawn marker, which LabyrinthSpawnSpot selects.
        spawn.Part_According_Spawn = new[] { Make("Spawn 0", spawn.transform).transform, Make("Spawn 1", spawn.transform).transform, labyrinthSpawn };
        spawn.Part_According_Spawn[0].position = new Vector3(0f, 1f, 0f);
        spawn.Part_According_Spawn[1].position = new Vector3(20f, 1f, 0f);
        spawn.Profiles = WorldProfiles;
        // Three inactive objects, the same count as WorldProfiles.
        spawn.Flegma_Objects = new Transform[3];
        for (int i = 0; i < 3; i++)
        {
            spawn.Flegma_Objects[i] = Make("Flegma " + i, spawn.transform).transform;
            spawn.Flegma_Objects[i].gameObject.SetActive(false);
        }
        spawn.Full_BadEnding = Ending("Full Bad Ending", spawn.transform);
        spawn.Full_GoodEnding = Ending("Full Good Ending", spawn.transform);
        spawn.BadEnding = Ending("Bad Ending", spawn.transform);

        GameObject controller = Make("GameController", null, "GameController");
        // The GameController object carries a Scene_Loader marked Current. Labyrinth later finds
        // this object by its tag.
        controller.AddComponent<Scene_Loader>().Current = true;

        GameObject booth = Make("Photo Booth");
        booth.transform.position = new Vector3(5f, 0f, 0f);
        booth.AddComponent<SphereCollider>().isTrigger = true;
        booth.AddComponent<Animator>();
        // SpawnIndex 1 points at Spawn 1, (20, 1, 0), in the spawn array above.
        booth.AddComponent<Photosaver>().SpawnIndex = 1;

        GameObject exit = Make("Location Exit");
        exit.transform.position = new Vector3(30f, 0f, 0f);
        exit.AddComponent<BoxCollider>().isTrigger = true;
        // The exit at x = 30 leads to the location passed in. Labyrinth changes this exit after
        // Level returns.
        exit.AddComponent<Scene_Loader>().NextLocationName = nextLocation;
    }

    /// <summary>The labyrinth: a location whose world adds flegm, with a return exit that lowers the
    /// world level and a bad one that raises it.</summary>
    void Labyrinth()
    {
        // Level must run first: both Find calls below look up the Location Exit and GameController
        // objects it created. Without them the lookups return null and the calls throw.
        Level("FromLab");
        GameObject.Find("Location Exit").GetComponent<Scene_Loader>().ReturnFromLabyrinth = true;
        // The normal exit and the Bad Exit both go to FromLab at spot 2; only the bad one also
        // sets BadReturn.
        GameObject.Find("Location Exit").GetComponent<Scene_Loader>().NextSpawnSpot = LabyrinthSpawnSpot;
        GameObject badExit = Make("Bad Exit");
        badExit.transform.position = new Vector3(-30f, 0f, 0f);
        badExit.AddComponent<BoxCollider>().isTrigger = true;
        Scene_Loader bad = badExit.AddComponent<Scene_Loader>();
        bad.NextLocationName = "FromLab";
        bad.ReturnFromLabyrinth = true;
        bad.BadReturn = true;
        bad.NextSpawnSpot = LabyrinthSpawnSpot;
        // LabirinthWorld is added to the existing GameController rather than to a new object.
        LabirinthWorld world = GameObject.FindGameObjectWithTag("GameController").AddComponent<LabirinthWorld>();
        world.ReferenceToSphere = Make("Lumen");
        world.ReferenceToSphere.AddComponent<AudioSource>();
        world.SphereSpawnPoints = new[] { Make("Lumen Spot 0").transform, Make("Lumen Spot 1").transform };
        // Spot 0 stays at the origin and spot 1 is moved to (0, 2, 40).
        world.SphereSpawnPoints[1].position = new Vector3(0f, 2f, 40f);
    }

    /// <summary>A quest place that takes the small gear and two nuts.</summary>
    static void GearPlace()
    {
        GameObject place = Make("Gear Place");
        place.transform.position = new Vector3(-10f, 0f, 10f);
        place.AddComponent<SphereCollider>().isTrigger = true;
        place.AddComponent<AudioSource>();
        place.AddComponent<UnlockAchievement>().CurrentAchievment = Achievement.ACH_MECHANISM;
        GameObject ghost = Make("Gear Ghost", place.transform);
        // Local to the place at (−10, 0, 10), which has unit scale, so the ghost sits at world
        // (−10, 1, 10).
        ghost.transform.localPosition = new Vector3(0f, 1f, 0f);
        ghost.AddComponent<MeshRenderer>();
        Quest_Object quest = place.AddComponent<Quest_Object>();
        quest.ID = "GearPlace";
        // Two nuts: Intro, the only scene with a Gear Place, creates exactly two nuts.
        quest.Requered_Nuts_Amount = 2;
        // The one required id, small_gear, matches the Intro item of that ID, and its ghost marks
        // where it goes.
        quest.Objects_Need = new[] { new Quest_Object.Requered_Object { Id = "small_gear", GhostOfObject = ghost.transform } };
        quest.Cam = Make<CinemachineVirtualCamera>("Gear Place Camera", place.transform);
        quest.Cam.Priority = 1;
        quest.NutCoin = MakeGroup("Nut Coin", place.transform, 0f);
        Make<Text>("Nut Count", quest.NutCoin.transform);
        Req_ObjectsCanvas marks = Make<Req_ObjectsCanvas>("Required Objects", place.transform);
        marks.gameObject.AddComponent<CanvasGroup>().alpha = 0f;
        // One mark image for the one required object, in the same order as Objects_Need.
        marks.AquiredImage = new[] { Make<Image>("Gear Mark", marks.transform) };
    }

    /// <summary>Nuts of one location under their manager, which unlocks the nut achievement.</summary>
    void Nuts(string location, params Vector3[] places)
    {
        NUTS_Manager manager = Make<NUTS_Manager>("Nuts", null);
        manager.gameObject.AddComponent<UnlockAchievement>().CurrentAchievment = Achievement.ACH_GAIKI;
        // Sized to the positions given. For Intro's two positions the IDs are IntroNut0 and
        // IntroNut1, each with its location set to Intro.
        manager.ArrayOfGaika = new Gaika_Coin[places.Length];
        for (int i = 0; i < places.Length; i++)
        {
            GameObject nut = Make("NUT_" + i, manager.transform);
            nut.transform.position = places[i];
            nut.AddComponent<SphereCollider>().isTrigger = true;
            nut.AddComponent<MeshRenderer>();
            nut.AddComponent<AudioSource>();
            manager.ArrayOfGaika[i] = nut.AddComponent<Gaika_Coin>();
            manager.ArrayOfGaika[i].ID = location + "Nut" + i;
            manager.ArrayOfGaika[i].LocationName = location;
            manager.ArrayOfGaika[i].CoinSound = Sound();
        }
    }

    static UnityEngine.Playables.PlayableDirector Ending(string name, Transform parent)
    {
        UnityEngine.Playables.PlayableDirector director = Make<UnityEngine.Playables.PlayableDirector>(name, parent);
        UnityEngine.Timeline.TimelineAsset timeline = ScriptableObject.CreateInstance<UnityEngine.Timeline.TimelineAsset>();
        timeline.length = 90;
        director.playableAsset = timeline;
        // Not playing on awake and starting inactive, so an ending stays idle until something
        // activates the director and plays it.
        director.playOnAwake = false;
        director.gameObject.SetActive(false);
        return director;
    }

    /// <summary>The HUD canvas: tips, hands, panels, the death screen and the pause menu with settings.</summary>
    void Hud()
    {
        GameObject canvas = Make("MainCanvas", null, "MainCanvas");
        canvas.AddComponent<Canvas>();
        canvas.AddComponent<CanvasGroup>();
        Transform c = canvas.transform;
        // The tip group starts hidden at alpha 0.
        Make<Image>("Tip Image", MakeGroup("Tip", c, 0f).transform);
        Canvas_Director director = canvas.AddComponent<Canvas_Director>();
        canvas.AddComponent<UnlockAchievement>().CurrentAchievment = Achievement.ACH_DEATH;
        canvas.AddComponent<PlayerStats>();
        // Sixteen separate sprites, so every index from 0 to 15 holds a non-null entry.
        director.TipsSprites = new Sprite[16];
        for (int i = 0; i < director.TipsSprites.Length; i++)
        {
            director.TipsSprites[i] = new Sprite();
        }
        director.CoinsPanel = Panel("Coins Panel", c);
        director.CoinsPanel.gameObject.AddComponent<Animator>();
        director.Consequences_Panel = Panel("Consequences Panel", c);
        director.Reloaded_Panel = Panel("Reloaded Panel", c);
        director.InfoTipManager = Panel("Info Tip", c);
        director.HandsGroup = MakeGroup("Hands Tip", c, 0f);
        director.LHandTip = Make<Image>("L Hand Tip", director.HandsGroup.transform);
        director.RHandTip = Make<Image>("R Hand Tip", director.HandsGroup.transform);
        // Two activate groups, left then right, and the LA and RA hand tips are placed in them in
        // that order.
        director.HandsActivate = new[] { MakeGroup("L Activate", c, 0f), MakeGroup("R Activate", c, 0f) };
        director.LAHandTip = Make<Image>("LA Hand Tip", director.HandsActivate[0].transform);
        director.RAHandTip = Make<Image>("RA Hand Tip", director.HandsActivate[1].transform);
        director.BlackScreen = Make<Animator>("Black Screen", c);
        director.BlackScreen.gameObject.AddComponent<CanvasGroup>();
        MakeGroup("Gear Load", director.BlackScreen.transform);
        director.BiohazardPanel = Make<Animator>("Biohazard", c);
        MakeSlider("Hazard", director.BiohazardPanel.transform, 0f, 10f);
        director.ConditionTips = MakeGroup("Condition Tips", c, 0f);
        director.Hands = Make<Image>("Flegma Hands", director.ConditionTips.transform);
        director.SceneSkipper = MakeGroup("Scene Skipper", c, 0f);
        director.DeathScreen = Make<Animator>("Death Screen", c);
        director.WorldFlegmaLevel = Make<Animator>("World Flegma Level", c);
        director.E_Circle = Make<Image>("E Circle", c);
        director.E_Tip_Info = Make<Image>("E Tip Info", c);
        director.E_Exclam = Make<Image>("E Exclamation", c);
        director.CrawlButton = Make<Image>("Crawl Button", c);
        director.CrawlButton.gameObject.AddComponent<CanvasGroup>();
        director.TabButton = Make<Image>("Tab Button", c);

        WhatObjectInHand hands = Make<WhatObjectInHand>("Objects In Hands", c);
        hands.LR_Images = new[] { Make<Image>("Left Hand", hands.transform), Make<Image>("Right Hand", hands.transform) };
        hands.BigGear = new Sprite();
        hands.MiddleGear = new Sprite();
        hands.SmallGear = new Sprite();
        hands.Lever = new Sprite();
        hands.SmallBattery = new Sprite();
        hands.IDCard = new Sprite();
        hands.TravelersScarfButton = new Sprite();
        hands.MusicCyllinder = new Sprite();
        hands.MainGear = new Sprite();
        hands.MainBattery = new Sprite();
        hands.UniqueGear = new Sprite();
        hands.ValveGear = new Sprite();
        GameObject dialogue = Make("Dialogue Panel", c);
        dialogue.AddComponent<CanvasGroup>();
        Make<Text>("Dialogue Text", dialogue.transform);
        dialogue.AddComponent<Dialogue_Panel>().DialogueStrings = new List<string>();
        GameObject info = Make("Info About Panel", c);
        info.AddComponent<CanvasGroup>().alpha = 0f;
        info.AddComponent<Animator>();
        info.AddComponent<AudioSource>();
        // The info panel gets two AudioSources on one object.
        info.AddComponent<AudioSource>();
        Make<Text>("Info Text", info.transform);
        // OpenClip is added after the CanvasGroup and Animator. Each frame it reads both with
        // GetComponent, so both must stay on this object.
        info.AddComponent<InfoAboutPanel>().TipNextObj = Make("Next Tip", info.transform);
        info.AddComponent<OpenClip>();

        GameObject pause = Make("Pause Menu", c);
        CanvasGroup pauseGroup = pause.AddComponent<CanvasGroup>();
        pauseGroup.alpha = 0f;
        // Hidden and not catching clicks until opened, and the settings panel below is also
        // non-interactable.
        pauseGroup.blocksRaycasts = false;
        MainMenuMaster menu = pause.AddComponent<MainMenuMaster>();
        menu.Main_mixer = Mixer;
        // The pause menu reuses the HUD's black screen animator, so both fade the same screen.
        menu.BlackScreen = director.BlackScreen;
        menu.FirstButtonToSelect = MakeButton("Resume", pause.transform, menu.ClosePauseMenu).gameObject;
        // Resume serves as both the first selected button and the ContinueButton.
        menu.ContinueButton = menu.FirstButtonToSelect.GetComponent<Button>();
        menu.SettingsButton = MakeButton("Settings", pause.transform, menu.OpenSettings);
        MakeButton("Main Menu", pause.transform, menu.GoToMainMenu);
        MakeButton("Exit", pause.transform, menu.Exit);
        GameObject settingsPanel = Make("Settings Panel", c);
        CanvasGroup settingsGroup = settingsPanel.AddComponent<CanvasGroup>();
        settingsGroup.alpha = 0f;
        settingsGroup.interactable = false;
        settingsGroup.blocksRaycasts = false;
        menu.SettingsGroup = settingsPanel;
        // false tells Settings it is in a level rather than the main menu. Its own Back button
        // calls CloseSettings on the pause menu.
        SettingsPanel(settingsPanel.transform, false);
        MakeButton("Back", settingsPanel.transform, menu.CloseSettings);
    }

    static CanvasGroup_Manager Panel(string name, Transform parent)
    {
        CanvasGroup group = MakeGroup(name, parent, 0f);
        // A hidden group (alpha 0) with a CanvasGroup_Manager on the same object. The manager is
        // returned because the director stores managers, not groups.
        return group.gameObject.AddComponent<CanvasGroup_Manager>();
    }

    /// <summary>The robot: body, model with its step sounds, hands, ability, flegm blobs, upgrades,
    /// outfits and its info panel.</summary>
    void Player()
    {
        GameObject robot = Make("Robot", null, "Player");
        Transform r = robot.transform;
        // Children created below take this spot and scale as their parent. The casters and legs
        // are later set by world position, so their heights do not depend on the scale.
        robot.transform.position = new Vector3(0f, 1f, 0f);
        // The model's scale: its standing capsule, as Player_Movement sets it, reaches down to the feet,
        // one unit below the robot's position.
        robot.transform.localScale = Vector3.one / 4.42f;
        robot.AddComponent<Rigidbody>();
        CapsuleCollider body = robot.AddComponent<CapsuleCollider>();
        // Worked through: the capsule's bottom is at local −1.17 − 6.5 / 2 = −4.42, which at scale
        // 1/4.42 is one unit below the robot. With the robot at y = 1, that puts the feet on the
        // ground's top face at y = 0.
        body.center = new Vector3(0f, -1.17f, 0f);
        body.height = 6.5f;
        robot.AddComponent<AudioSource>();
        robot.AddComponent<CutoutManager>();

        GameObject model = Make("Model", r);
        model.AddComponent<Animator>();
        FX_Anim_Sync fx = model.AddComponent<FX_Anim_Sync>();
        // Six AudioSources on the model next to FX_Anim_Sync.
        for (int i = 0; i < 6; i++)
        {
            model.AddComponent<AudioSource>();
        }
        fx.DefaultStepsSound = Sound();
        fx.Jump = Sound();
        fx.Deny = Sound();
        fx.DeathBlast = Sound();

        GameObject limb = Make("Limb", r);
        limb.AddComponent<Rigidbody>();
        limb.AddComponent<BoxCollider>();

        Player_Movement player = robot.AddComponent<Player_Movement>();
        player.speed = 9f;
        player.ForceOfJump = 10f;
        player.HandHolderLeft = Make("Hand Left", r).transform;
        Make("Grip", player.HandHolderLeft);
        player.HandHolderRight = Make("Hand Right", r).transform;
        Make("Grip", player.HandHolderRight);
        player.CeilingCaster = Make("Ceiling Caster", r).transform;
        // .position is a world position, so with the robot at y = 1 the ceiling caster is 1.325
        // above it regardless of the 1/4.42 scale.
        player.CeilingCaster.position = new Vector3(0f, 2.325f, 0f);
        player.MainCastPos = Make("Main Cast", r).transform;
        player.MainCastPos.position = new Vector3(0f, 1.5f, 0f);
        player.LegPositionLeft = Make("Leg Left", r).transform;
        player.LegPositionLeft.position = new Vector3(-0.5f, 1.5f, 0f);
        player.LegPositionRight = Make("Leg Right", r).transform;
        player.LegPositionRight.position = new Vector3(0.5f, 1.5f, 0f);
        player.TransCam = Make<CinemachineVirtualCamera>("Transition Camera", r);
        player.LabyrinthLoader = LabyrinthLoaderPrefab;
        player.OutOfLabyrinthLoader = OutOfLabyrinthLoaderPrefab;

        GameObject charge = Make("Electro Charge", r, "ElectroCharge");
        charge.AddComponent<SphereCollider>().isTrigger = true;
        charge.AddComponent<AudioSource>();
        Make<ParticleSystem>("Sparks", charge.transform);
        Make<Light>("Glow", charge.transform);
        player.Electro_Charge = charge.AddComponent<Electricity_Charger>();

        // Same add-then-GetComponent pattern as the bomb's counter, here with a threshold of 30
        // under the ElectroChargeCounter key.
        robot.AddComponent<UniversalACH_Counter>().PlayerPrefsID = "ElectroChargeCounter";
        robot.GetComponent<UniversalACH_Counter>().TriggerAmount = 30;
        robot.AddComponent<UnlockAchievement>().CurrentAchievment = Achievement.ACH_CHARGE;
        Robot_Determinant determinant = robot.AddComponent<Robot_Determinant>();
        determinant.DeathParticle = DeathParticlePrefab;
        determinant.Upgrades = new Transform[3];
        for (int i = 0; i < 3; i++)
        {
            determinant.Upgrades[i] = Make("Upgrade " + i, r).transform;
        }

        GameObject flegm = Make("Flegma", r);
        Flegma_Controller controller = flegm.AddComponent<Flegma_Controller>();
        flegm.AddComponent<UnlockAchievement>().CurrentAchievment = Achievement.ACH_HAZARD;
        for (int i = 0; i < 10; i++)
        {
            GameObject blob = Make("Blob " + i, flegm.transform);
            blob.AddComponent<Animator>();
            blob.AddComponent<AudioSource>();
            blob.AddComponent<Flegm>().SlimeSound = Sound();
            blob.SetActive(false);
            // Ten inactive blobs are added to ListOfFlegm. The list must already be non-null when
            // Flegma_Controller is added, or Add throws.
            controller.ListOfFlegm.Add(blob);
        }

        Cloth_Manager cloths = Make<Cloth_Manager>("Cloths", r);
        cloths.ClothAch = cloths.gameObject.AddComponent<UnlockAchievement>();
        cloths.ClothAch.CurrentAchievment = Achievement.ACH_CLOTH;
        // Three cloth slots, the same count as the upgrade slots above.
        cloths.AllCloths = new Transform[3];
        for (int i = 0; i < 3; i++)
        {
            cloths.AllCloths[i] = Make("Cloth " + i, cloths.transform).transform;
        }

        GameObject infoCanvas = Make("Info Canvas", r);
        MakeSlider("Hazard", infoCanvas.transform, 0f, 10f);
        // The panel's coin text is the Coins child, next to a Hazard slider running from 0 to 10.
        infoCanvas.AddComponent<InfoPanel>().CoindsCounter = Make<Text>("Coins", infoCanvas.transform);
    }
}

/// <summary>
/// Stands in for the info panel's Open animation clip, which the project does not hold: the panel
/// shows (alpha 1) while its Animator's Open is set and hides (alpha 0) once it is cleared.
/// </summary>
public class OpenClip : MonoBehaviour
{
    /// <summary>
    /// LateUpdate runs after every Update in a frame, so a change to the Open bool made in Update
    /// shows in that same frame.
    /// </summary>
    void LateUpdate()
    {
        GetComponent<CanvasGroup>().alpha = GetComponent<Animator>().GetBool("Open") ? 1f : 0f;
    }
}
