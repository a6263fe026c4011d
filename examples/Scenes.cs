using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The build list and, for each scene, the objects it holds, built in code as the scene file would
/// hold them, with the fields and button events a scene wires.
/// </summary>
public class Scenes
{
    public static readonly string[] BuildList = { "Main_Menu", "Intro", "InterloadingScene", "Labirinth", "Outro", "Himinn" };

    public GameObject SaverPrefab;
    public GameObject BasePrefab;
    public AudioMixer Mixer = new AudioMixer();

    public Scenes(Host host)
    {
        SaverPrefab = host.Prefab("GameData");
        SaverPrefab.tag = "Progress";
        GameData_Saver saver = SaverPrefab.AddComponent<GameData_Saver>();
        saver.DefaultProgressData = NewProgress();
        saver.LocalProgressData = NewProgress();
        SaverPrefab.AddComponent<UnlockAchievement>().CurrentAchievment = Achievement.ACH_WORLDHAZARD;

        BasePrefab = host.Prefab("Objects_Base");
        BasePrefab.tag = "Objects_Base";
        BasePrefab.AddComponent<Objects_Database>();

        host.SetScreen(new Resolution { width = 1920, height = 1080 }, new Resolution { width = 1280, height = 720 }, new Resolution { width = 1920, height = 1080 });
        host.AddScene("Main_Menu", MainMenu);
        host.AddScene("Intro", Level);
        host.AddScene("InterloadingScene", () => Make("InterLoader").AddComponent<InterLoader>());
        host.AddScene("Labirinth", Level);
        host.AddScene("Outro", Level);
        host.AddScene("Himinn", Level);
    }

    public static Progress NewProgress()
    {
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

    static Button MakeButton(string name, Transform parent, UnityEngine.Events.UnityAction onClick)
    {
        Button button = Make(name, parent).AddComponent<Button>();
        button.onClick.AddListener(onClick);
        return button;
    }

    static Slider MakeSlider(string name, Transform parent, float min, float max)
    {
        Slider slider = Make(name, parent).AddComponent<Slider>();
        slider.minValue = min;
        slider.maxValue = max;
        return slider;
    }

    /// <summary>The checker that spawns the progress holder and the object base when they are missing.</summary>
    void Persistence()
    {
        Data_PersistenceChecker checker = Make("Data_PersistenceChecker").AddComponent<Data_PersistenceChecker>();
        checker.DataSaverObj = SaverPrefab;
        checker.ObjDatabase = BasePrefab;
    }

    /// <summary>The menu holds an instance of the object base, which the first launch's reset of the
    /// progress needs before the checker spawns the progress holder.</summary>
    void MainMenu()
    {
        Object.Instantiate(BasePrefab);
        Persistence();
        Make("Achievments").AddComponent<Achievments>();
        Make("Input_Determinant").AddComponent<Input_Determinant>();
        Make("EventSystem", null, "EventSystem").AddComponent<EventSystem>();

        GameObject canvas = Make("MenuCanvas");
        canvas.AddComponent<Canvas>();
        canvas.AddComponent<CanvasGroup>();
        MainMenuMaster menu = Make("Menu", canvas.transform).AddComponent<MainMenuMaster>();
        menu.MainMenu = true;
        menu.Main_mixer = Mixer;
        menu.BlackScreen = Make("BlackScreen", canvas.transform).AddComponent<Animator>();
        menu.ContinueButton = MakeButton("Continue", menu.transform, menu.LoadLastChapter);
        menu.FirstButtonToSelect = MakeButton("New Game", menu.transform, menu.NewGame).gameObject;
        menu.SettingsButton = MakeButton("Settings", menu.transform, menu.OpenSettings);
        MakeButton("Exit", menu.transform, menu.Exit);

        GameObject settingsCanvas = Make("SettingsCanvas");
        settingsCanvas.AddComponent<Canvas>();
        settingsCanvas.AddComponent<CanvasGroup>();
        menu.SettingsGroup = settingsCanvas;
        SettingsPanel(settingsCanvas.transform, true);
        MakeButton("Back", settingsCanvas.transform, menu.CloseSettings);
        MakeButton("Clear Data", settingsCanvas.transform, menu.ClearData);
    }

    /// <summary>The settings controls, each wired to the Settings method its event calls.</summary>
    public Settings SettingsPanel(Transform parent, bool mainMenu)
    {
        Settings settings = Make("Settings", parent).AddComponent<Settings>();
        settings.MainMenu = mainMenu;
        settings.MixerGroup = Mixer;
        settings.SSAO = Toggle("SSAO", settings, "SSAO");
        settings.MotionBlurTogle = Toggle("Motion Blur", settings, "Motion");
        settings.VolumetricLight = Toggle("Volumetric Light", settings, "VolumeLight");
        settings.DOF = Toggle("Depth Of Field", settings, "DOF");
        settings.CameraInvert = Toggle("Invert Camera", settings, "Invert");
        settings.MusicS = MakeSlider("Music", settings.transform, -80f, 20f);
        settings.MusicS.onValueChanged.AddListener(value => settings.UpdateMusic());
        settings.FXSlider = MakeSlider("FX", settings.transform, -80f, 20f);
        settings.FXSlider.onValueChanged.AddListener(value => settings.UpdateFX());
        settings.CamSpeed = MakeSlider("Camera Speed", settings.transform, 0.5f, 5f);
        settings.CamSpeed.onValueChanged.AddListener(value =>
        {
            settings.UpdateCameraSpeed();
            settings.SaveCamSpeed();
        });
        string[] languages = { "English", "Russian", "German", "Chinese", "French" };
        for (int i = 0; i < languages.Length; i++)
        {
            int index = i;
            MakeButton(languages[i], settings.transform, () => settings.SetLanguage(index));
        }

        Slider quality = MakeSlider("Quality", settings.transform, 0f, 5f);
        DetailQuality detail = quality.gameObject.AddComponent<DetailQuality>();
        detail.QualityLevel = Make("Quality Level", settings.transform).AddComponent<Text>();
        quality.onValueChanged.AddListener(value => detail.UnpdateQualityLevel());

        Slider resolution = MakeSlider("Resolution", settings.transform, 0f, 1f);
        Resolutions_Menu resolutions = resolution.gameObject.AddComponent<Resolutions_Menu>();
        resolutions.ResolutionText = Make("Resolution Text", settings.transform).AddComponent<Text>();
        resolution.onValueChanged.AddListener(value => resolutions.UpdateResolutionText());
        MakeButton("Apply Resolution", settings.transform, resolutions.ApplyResolution);
        return settings;
    }

    static Toggle Toggle(string name, Settings settings, string id)
    {
        Toggle toggle = Make(name, settings.transform).AddComponent<Toggle>();
        toggle.onValueChanged.AddListener(on => settings.UpdateCondition(id));
        return toggle;
    }

    void Level()
    {
        Persistence();
    }
}
