/*
 * Drives the settings controls by name and checks where each change lands. The targets are player
 * prefs, the camera profile, the volumetric light renderer, the free-look camera, the audio mixer,
 * the quality level and the screen resolution. It also checks that Clear Data drops progress but
 * keeps settings. Further checks: the menu keeps working after a resolution apply fails, and
 * language buttons switch localized texts.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Cameras;
using Xunit;

/// <summary>The settings, in the menu and in a location.</summary>
public class SettingsTests
{
    /// <summary>
    /// GameObject.Find returns null when no active object has the name, so a missing control fails
    /// here with a NullReferenceException.
    /// </summary>
    static T Control<T>(string name) where T : Component
    {
        return GameObject.Find(name).GetComponent<T>();
    }

    [Fact]
    public void ChangedSettingsReachPrefsMixerProfileAndCamera()
    {
        using (Play play = new Play())
        {
            play.NewGame();
            // Defaults after New Game: SSAO and volumetric light on, no inversion, camera speed
            // 2.5.
            Assert.Equal(1, PlayerPrefs.GetInt("SSAO"));
            Assert.Equal(1, PlayerPrefs.GetInt("VolumetricLight"));
            Assert.Equal(0, PlayerPrefs.GetInt("Invert"));
            Assert.Equal(2.5f, PlayerPrefs.GetFloat("CamSpeed"));
            Assert.True(play.Scenes.CameraProfile.ambientOcclusion.enabled);

            Control<Toggle>("SSAO").isOn = false;
            Control<Toggle>("Volumetric Light").isOn = false;
            Control<Toggle>("Invert Camera").isOn = true;
            Control<Slider>("Camera Speed").value = 4f;
            Control<Slider>("Music").value = -20f;

            Assert.Equal(0, PlayerPrefs.GetInt("SSAO"));
            Assert.False(play.Scenes.CameraProfile.ambientOcclusion.enabled);
            Assert.False(Object.FindObjectOfType<VolumetricLightRenderer>().enabled);
            FreeLookCam cam = GameObject.FindGameObjectWithTag("Camera").GetComponent<FreeLookCam>();
            // Inverting shows as -1 on the camera. The Music slider value reaches the mixer
            // unchanged and is stored in prefs as an integer.
            Assert.Equal(-1f, cam.InvertParametr);
            Assert.Equal(4f, cam.m_TurnSpeed);
            Assert.Equal(-20f, play.Scenes.Mixer.values["Music"]);
            Assert.Equal(-20, PlayerPrefs.GetInt("MusicVolume"));
        }
    }

    [Fact]
    public void QualityAndResolutionAreApplied()
    {
        using (Play play = new Play())
        {
            Assert.True(play.Host.Click("Settings"));
            play.Host.Frame();
            Control<Slider>("Quality").value = 2f;
            Assert.Equal(2, QualitySettings.level);
            Assert.Equal("2", Control<Text>("Quality Level").text);

            // Starting from 1920 x 1080, slider position 0 is expected to apply 1280 x 720.
            Assert.Equal("1920 x 1080", Control<Text>("Resolution Text").text);
            Control<Slider>("Resolution").value = 0f;
            Assert.True(play.Host.Click("Apply Resolution"));
            Assert.Equal(1280, Screen.currentResolution.width);
            Assert.Equal("1280 x 720", Control<Text>("Resolution Text").text);

            // The quality pref must still read 2 after a restart.
            play.Restart();
            Assert.Equal(2, PlayerPrefs.GetInt("UnityGraphicsQuality"));
        }
    }

    [Fact]
    public void AResolutionTheDisplayDoesNotListFailsInItsButtonAndTheMenuGoesOn()
    {
        using (Play play = new Play())
        {
            // With an 800 x 600 screen, applying is expected to log an IndexOutOfRangeException,
            // and Back must still hide the panel.
            play.Host.SetScreen(new Resolution { width = 800, height = 600 });
            play.NewGame();
            play.Host.Tap("Menu");
            play.Host.Frame();
            Assert.True(play.Host.Click("Settings"));
            Assert.True(play.Host.Click("Apply Resolution"));
            Assert.Contains(play.Host.Log, line => line.StartsWith("Exception: System.IndexOutOfRangeException"));
            Assert.True(play.Host.Click("Back"));
            Assert.Equal(0f, GameObject.Find("Settings Panel").GetComponent<CanvasGroup>().alpha);
        }
    }

    [Fact]
    public void ClearDataKeepsTheSettingsItListsAndDropsTheProgress()
    {
        using (Play play = new Play())
        {
            GameData_Saver.Instance.LocalProgressData.Location = "Himinn";
            GameData_Saver.Instance.Save();
            Assert.True(play.Host.Click("Settings"));
            play.Host.Frame();
            // These settings are changed before Clear Data, and each is checked afterwards to be
            // unchanged; Nut0 is a progress key and must be gone.
            Control<Toggle>("SSAO").isOn = false;
            Control<Toggle>("Volumetric Light").isOn = false;
            Control<Slider>("Quality").value = 3f;
            PlayerPrefs.SetInt("Invert", 1);
            PlayerPrefs.SetFloat("CamSpeed", 3f);
            PlayerPrefs.SetInt("Nut0", 1);

            Assert.True(play.Host.Click("Clear Data"));

            Assert.Equal(0, PlayerPrefs.GetInt("SSAO"));
            Assert.True(PlayerPrefs.HasKey("VolumetricLight"));
            Assert.Equal(0, PlayerPrefs.GetInt("VolumetricLight"));
            Assert.Equal(3, PlayerPrefs.GetInt("UnityGraphicsQuality"));
            Assert.Equal(1, PlayerPrefs.GetInt("Invert"));
            Assert.Equal(3f, PlayerPrefs.GetFloat("CamSpeed"));
            Assert.False(PlayerPrefs.HasKey("Nut0"));
            Assert.Contains("\"Location\":\"Intro\"", System.IO.File.ReadAllText(play.SaveFile));
            // A text file written for English must be found by the localization service after the
            // clear.
            play.Texts("English", "hello=Hello");
            Assert.Equal("Hello", MonoSingleton<LocalizationService>.Instance.GetTextByKey("hello"));

            // The older Main_Menu.ClearData is also expected to leave VolumetricLight as it is.
            PlayerPrefs.SetInt("VolumetricLight", 1);
            new GameObject("Old Menu").AddComponent<Main_Menu>().ClearData();
            Assert.Equal(1, PlayerPrefs.GetInt("VolumetricLight"));
        }
    }

    [Fact]
    public void ALanguageButtonSwitchesTheLanguageAndTheTextsThatFollowIt()
    {
        using (Play play = new Play())
        {
            Assert.True(play.Host.Click("Settings"));
            Text title = null;
            play.Host.Build(() =>
            {
                title = Scenes.Make("Title", GameObject.Find("Settings").transform).AddComponent<Text>();
                Localization_Text localized = title.gameObject.AddComponent<Localization_Text>();
                // With InUpdate set, each language click is followed by Host.Frame before the text
                // is read.
                localized.InUpdate = true;
                localized.EngString = "english";
                localized.RuString = "russian";
            });
            play.Host.Frame();
            Assert.Equal("english", title.text);

            // The Russian button stores Russian under the localization key.
            Assert.True(play.Host.Click("Russian"));
            play.Host.Frame();
            Assert.Equal("Russian", PlayerPrefs.GetString("localization"));
            Assert.Equal("russian", title.text);

            Assert.True(play.Host.Click("English"));
            play.Host.Frame();
            Assert.Equal("english", title.text);
        }
    }
}
