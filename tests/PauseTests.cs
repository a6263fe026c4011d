/*
 * Checks the pause menu inside a location through the Play harness. Menu slows time, sets the FX
 * mixer value to -50, blocks player input, shows the menu and stops the free-look camera, and a
 * second Menu restores each from PlayerPrefs. Other tests go to the main menu, which destroys the
 * Objects_Database instance and leaves one Steam stats callback handler. A WorkBench in use keeps
 * Menu from showing a pause menu.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityStandardAssets.Cameras;
using Xunit;

/// <summary>The pause menu in a location.</summary>
public class PauseTests
{
    [Fact]
    public void MenuOpensThePauseMenuAndClosesItRestoringEverything()
    {
        using (Play play = new Play())
        {
            play.NewGame();
            CanvasGroup pause = GameObject.Find("Pause Menu").GetComponent<CanvasGroup>();
            FreeLookCam cam = GameObject.FindGameObjectWithTag("Camera").GetComponent<FreeLookCam>();
            // Selection is cleared so the test can see the pause menu select Resume by itself.
            EventSystem.current.SetSelectedGameObject(null);

            play.Host.Tap("Menu");
            play.Host.Frame();
            // While paused, time runs at 0.01 and the FX group is at -50.
            Assert.Equal(0.01f, Time.timeScale);
            Assert.Equal(-50f, play.Scenes.Mixer.values["FX"]);
            Assert.False(Player_Movement.UserInput);
            Assert.Equal(1f, pause.alpha);
            Assert.True(pause.interactable);
            Assert.Equal(0f, cam.m_TurnSpeed);
            // Resume is selected one frame after opening, not in the same frame.
            Assert.Null(EventSystem.current.currentSelectedGameObject);
            play.Host.Frame();
            Assert.Equal("Resume", EventSystem.current.currentSelectedGameObject.name);

            play.Host.Tap("Menu");
            play.Host.Frame();
            Assert.Equal(1f, Time.timeScale);
            // Closing puts FX back to the saved FXVolume and the camera turn speed back to
            // CamSpeed.
            Assert.Equal(PlayerPrefs.GetInt("FXVolume"), play.Scenes.Mixer.values["FX"]);
            Assert.True(Player_Movement.UserInput);
            Assert.Equal(0f, pause.alpha);
            Assert.False(pause.interactable);
            Assert.Equal(PlayerPrefs.GetFloat("CamSpeed"), cam.m_TurnSpeed);
        }
    }

    [Fact]
    public void GoingToTheMainMenuDropsTheObjectBase()
    {
        using (Play play = new Play())
        {
            play.NewGame();
            Objects_Database objectBase = Objects_Database.Instance;
            // Unity's overloaded == treats a destroyed object as null, so this checks that the
            // instance exists now and is destroyed after the switch.
            Assert.True(objectBase != null);

            play.Host.Tap("Menu");
            play.Host.Frame();
            Assert.True(play.Host.Click("Main Menu"));
            play.Host.Frame();

            Assert.Equal("Main_Menu", SceneManager.GetActiveScene().name);
            Assert.True(objectBase == null);
            // Exactly one UserStatsReceived_t handler is registered after returning to the menu.
            Assert.Single(Steamworks.Callback<Steamworks.UserStatsReceived_t>.handlers);
        }
    }

    [Fact]
    public void TheWorkBenchBlocksThePauseMenu()
    {
        using (Play play = new Play())
        {
            play.NewGame();
            Main_Menu menu = null;
            WorkBench bench = null;
            play.Host.Build(() =>
            {
                // Adds a hidden pause menu with Main_Menu under MainCanvas, sharing the session's
                // mixer. Its first button doubles as the bench's Button.
                GameObject pause = Scenes.Make("Bench Pause Menu", GameObject.Find("MainCanvas").transform);
                pause.AddComponent<CanvasGroup>().alpha = 0f;
                menu = pause.AddComponent<Main_Menu>();
                menu.Main_mixer = play.Scenes.Mixer;
                menu.FirstButtonToSelect = Scenes.Make("Bench Resume", pause.transform);
                menu.FirstButtonToSelect.AddComponent<UnityEngine.UI.Button>();
                bench = Scenes.Make("Bench").AddComponent<WorkBench>();
                bench.PlayerPosition = Scenes.Make("Bench Seat").transform;
                bench.V_Cam = Scenes.Make("Bench Camera").AddComponent<Cinemachine.CinemachineVirtualCamera>();
                bench.Button = menu.FirstButtonToSelect;
            });
            play.Host.Frame();

            // While the bench is in use, Menu leaves this pause menu at alpha 0. After ExitBench
            // the same key shows it at alpha 1.
            bench.UseBench();
            play.Host.Tap("Menu");
            play.Host.Frame();
            Assert.Equal(0f, menu.GetComponent<CanvasGroup>().alpha);

            bench.ExitBench();
            play.Host.Tap("Menu");
            play.Host.Frame();
            Assert.Equal(1f, menu.GetComponent<CanvasGroup>().alpha);
        }
    }
}
