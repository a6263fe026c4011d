/*
 * Checks scene tools in the running game: zones that unload an additive scene or load the next
 * one, number keys that switch scenes, and an object kept across loads. It also checks small
 * components that set the frame rate, set a camera's depth mode and log on F4.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>Scene tools.</summary>
public class SceneToolTests
{
    static string Scene { get { return SceneManager.GetActiveScene().name; } }

    [Fact]
    public void AdditiveLoadsAndUnloadsKeysLoadBuildScenesAndKeptObjectsSurvive()
    {
        using (Play play = new Play())
        {
            play.NewGame();
            GameObject kept = null;
            play.Host.Build(() =>
            {
                // Kept carries DontDestroy_OnLoad, and also SceneManagerCode, which the number-key
                // taps below go through.
                kept = Scenes.Make("Kept");
                kept.AddComponent<DontDestroy_OnLoad>();
                kept.AddComponent<SceneManagerCode>();
            });
            GameObject unloader = play.Zone<Additive_Scene_Unload>("Unloader");
            unloader.GetComponent<Additive_Scene_Unload>().Scene_To_Unload = "Outro";
            // Outro is loaded additively, so Intro stays the active scene while Outro's objects
            // appear.
            SceneManager.LoadScene("Outro", LoadSceneMode.Additive);
            play.Host.Frame();
            Assert.Equal("Intro", Scene);
            Assert.True(GameObject.Find("Outro") != null);
            play.Host.Enter(Play.Robot, unloader);
            play.Host.Frame();
            Assert.True(GameObject.Find("Outro") == null);

            GameObject loader = play.Zone<Additive_Scene_Loader>("Additive Loader");
            loader.GetComponent<Additive_Scene_Loader>().NextScene_Name = "Outro";
            play.Host.Enter(Play.Robot, loader);
            play.Host.Frame();
            Assert.Equal("Outro", Scene);
            Assert.True(GameObject.Find("Gear Place") == null);
            // Unity's == reports a destroyed object as null, so this checks that Kept survived the
            // load.
            Assert.True(kept != null);

            play.Host.Tap(KeyCode.Alpha2);
            play.Host.Frame();
            Assert.Equal("Intro", Scene);
            play.Host.Tap(KeyCode.Alpha1);
            play.Host.Frame();
            Assert.Equal("Main_Menu", Scene);
            Assert.True(kept != null);
        }
    }

    [Fact]
    public void SmallToolsSetWhatTheySet()
    {
        using (Play play = new Play())
        {
            // The rate is set to 30 first, so the 60 read afterwards can only come from
            // TargetFramerate.
            Application.targetFrameRate = 30;
            TESTINGINACTIVE first = null;
            Camera depth = null;
            play.Host.Build(() =>
            {
                Scenes.Make("Framerate").AddComponent<TargetFramerate>();
                depth = Scenes.Make("Depth Camera").AddComponent<Camera>();
                depth.gameObject.AddComponent<TurnOnDepthBuffer>();
                first = Scenes.Make("First").AddComponent<TESTINGINACTIVE>();
                first.Other = Scenes.Make("Other").AddComponent<TESTINGINACTIVE>();
                first.Other.Other = first;
            });
            play.Host.Frame();
            Assert.Equal(60, Application.targetFrameRate);
            Assert.Equal(DepthTextureMode.Depth, depth.depthTextureMode);

            play.Host.Tap(KeyCode.F4);
            play.Host.Frame();
            // The two TESTINGINACTIVE objects point at each other, and after F4 the log must hold
            // the same line exactly twice.
            Assert.Equal(2, System.Linq.Enumerable.Count(play.Host.Log, line => line == "ThisSHITWORKS"));
        }
    }
}
