/*
 * Checks the main menu through the Play harness. With nothing saved it shows its defaults, and
 * once a location is saved Continue appears and leads through the loading scene. New Game loads
 * Intro, Exit requests a quit, and the older Main_Menu script keeps Continue hidden when nothing
 * is saved.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>The main menu.</summary>
public class MenuTests
{
    /// <summary>
    /// Read anew on each access so the RunUntil condition sees the scene switch.
    /// </summary>
    static string Scene { get { return SceneManager.GetActiveScene().name; } }

    [Fact]
    public void ContinueShowsForASavedLocationAndGoesThroughTheLoadingScene()
    {
        using (Play play = new Play())
        {
            // A fresh session shows no Continue button, volumes of 10 and quality level 5.
            Assert.False(GameObject.Find("Menu").GetComponent<MainMenuMaster>().ContinueButton.gameObject.activeSelf);
            Assert.Equal(10, PlayerPrefs.GetInt("MusicVolume"));
            Assert.Equal(10, PlayerPrefs.GetInt("FXVolume"));
            Assert.Equal(5, QualitySettings.level);

            GameData_Saver.Instance.LocalProgressData.Location = "Himinn";
            // Saving and then restarting makes the menu read the saved location when it starts.
            GameData_Saver.Instance.Save();
            play.Restart();

            Assert.True(play.Host.Click("Continue"));
            // One frame after the click the loading scene is active, and Himinn follows within
            // three seconds.
            play.Host.Frame();
            Assert.Equal("InterloadingScene", Scene);
            Assert.True(play.Host.RunUntil(() => Scene == "Himinn", 3f));
        }
    }

    [Fact]
    public void NewGameLoadsIntroAndExitQuits()
    {
        using (Play play = new Play())
        {
            Assert.True(play.Host.Click("New Game"));
            play.Host.Frame();
            Assert.Equal("Intro", Scene);

            play.Restart();
            Assert.True(play.Host.Click("Exit"));
            play.Host.Frame();
            // The Exit button is checked through the quit request the host records.
            Assert.True(play.Host.QuitRequested);
        }
    }

    [Fact]
    public void MainMenuScriptShowsContinueOnlyInTheMenuSceneForASavedLocation()
    {
        using (Play play = new Play())
        {
            Main_Menu menu = null;
            play.Host.Build(() =>
            {
                menu = Scenes.Make("Old Menu").AddComponent<Main_Menu>();
                menu.FirstButtonToSelect = Scenes.Make("Old New Game", menu.transform);
                menu.FirstButtonToSelect.AddComponent<UnityEngine.UI.Button>();
                menu.ContinueButton = Scenes.Make("Old Continue", menu.transform).AddComponent<UnityEngine.UI.Button>();
            });
            play.Host.Frame();

            // Nothing is saved in this session, so after its first frame the added Main_Menu has
            // its Continue button inactive.
            Assert.False(menu.ContinueButton.gameObject.activeSelf);
        }
    }
}
