/*
 * Tests for HUD prompts, fading panels, camera helpers and rain, each inside a fresh Play game.
 * Input is simulated through the Host: joystick names, button presses and releases, and trigger
 * entries, with time moved forward by Run. Several tests build throwaway objects in a Build
 * callback and call Frame before asserting on them.
 */
using Cinemachine;
using Cinemachine.PostFX;
using UnityEngine;
using Xunit;

/// <summary>HUD tips, panels and cameras.</summary>
public class HudTests
{
    [Fact]
    public void TipsFollowTheJoystickAndALongPressFillsTheCircle()
    {
        using (Play play = new Play())
        {
            play.NewGame();
            Canvas_Director hud = Canvas_Director.instance;
            Photosaver booth = GameObject.Find("Photo Booth").GetComponent<Photosaver>();
            // With LongPress set, Activate must be held. After 0.7 the circle is filled between
            // 0.45 and 0.55, so a full circle takes about 1.4, less than the 1.5 held before
            // release, which saves spawn spot 1.
            booth.LongPress = true;

            // Each JoystickConnected check comes after a 2.1 wait. TipsSprites[1] is shown without
            // a joystick and TipsSprites[0] with one; ShowETip refreshes the sprite after the pad
            // appears.
            play.Host.Run(2.1f);
            Assert.False(Input_Determinant.instance.JoystickConnected);
            play.Host.Enter(Play.Robot, booth.gameObject);
            Assert.Same(hud.TipsSprites[1], hud.E_Tip_Info.sprite);
            play.Host.SetJoysticks("Pad");
            play.Host.Run(2.1f);
            Assert.True(Input_Determinant.instance.JoystickConnected);
            hud.ShowETip();
            Assert.Same(hud.TipsSprites[0], hud.E_Tip_Info.sprite);

            play.Host.Press("Activate");
            play.Host.Run(0.7f);
            Assert.InRange(hud.E_Circle.fillAmount, 0.45f, 0.55f);
            Assert.True(hud.E_Exclam.gameObject.activeSelf);
            Assert.Equal(0, GameData_Saver.Instance.LocalProgressData.LocationSpawnSpot);
            play.Host.Run(0.8f);
            play.Host.Release("Activate");
            Assert.Equal(1, GameData_Saver.Instance.LocalProgressData.LocationSpawnSpot);
        }
    }

    [Fact]
    public void PanelsFadeInHoldAndFadeOut()
    {
        using (Play play = new Play())
        {
            play.NewGame();
            CanvasGroup_Manager panel = Canvas_Director.instance.Reloaded_Panel;
            CanvasGroup group = panel.GetComponent<CanvasGroup>();

            // The awakening panel fades in, holds and fades out: alpha is 0.2 to 0.4 at 0.5, full
            // by 2.5, partway at 5 and 0 by 7.
            Canvas_Director.instance.ShowReloadAwakeningPanel();
            play.Host.Run(0.5f);
            Assert.InRange(group.alpha, 0.2f, 0.4f);
            play.Host.Run(2f);
            Assert.True(group.alpha >= 1f);
            play.Host.Run(2.5f);
            Assert.InRange(group.alpha, 0.1f, 0.9f);
            play.Host.Run(2f);
            Assert.Equal(0f, group.alpha);

            // A second FadeIn half-way through the first still gives alpha 0.2 to 0.4 after
            // another 0.5, so the repeat restarts the fade instead of adding to it. A FadeIn on a
            // shown panel keeps it full.
            panel.FadeIn();
            play.Host.Run(0.5f);
            panel.FadeIn();
            play.Host.Run(0.5f);
            Assert.InRange(group.alpha, 0.2f, 0.4f);
            play.Host.Run(3.5f);
            panel.FadeIn();
            play.Host.Run(0.5f);
            Assert.True(group.alpha >= 1f);
        }
    }

    [Fact]
    public void CamerasGlitchLockTheCursorRiseForAWhileZoomAndCutOut()
    {
        using (Play play = new Play())
        {
            play.NewGame();
            GlitchEffect glitch = Object.FindObjectOfType<GlitchEffect>();
            // Static Camera_Follow calls switch the GlitchEffect on and off, fire a Shake trigger,
            // and set cursor visibility and lock state.
            Camera_Follow.Glitch();
            Assert.True(glitch.enabled);
            Assert.Contains("Shake", Camera_Follow.instance.GetComponent<Animator>().triggers);
            Camera_Follow.NoGlitch();
            Assert.False(glitch.enabled);
            Camera_Follow.ShowCursor();
            Assert.True(Cursor.visible);
            Camera_Follow.CloseCursor();
            Assert.Equal(CursorLockMode.Locked, Cursor.lockState);

            CV_CamHelper helper = null;
            Camera_Director director = null;
            CutoutManager cutout = null;
            play.Host.Build(() =>
            {
                GameObject rise = Scenes.Make("Rise Camera");
                rise.AddComponent<CinemachineVirtualCamera>();
                rise.AddComponent<CinemachinePostFX>();
                helper = rise.AddComponent<CV_CamHelper>();
                // On enable, the virtual camera takes priority 15 and the shared CameraProfile.
                // With AutoReturnAfterTime and Time 2, the object is inactive at priority 1 after
                // 2.05.
                helper.AutoReturnAfterTime = true;
                helper.Time = 2f;
                rise.SetActive(false);
                GameObject top = Scenes.Make("Top Camera");
                top.transform.position = new Vector3(0f, 20f, 0f);
                top.AddComponent<Camera>().orthographicSize = 14f;
                director = top.AddComponent<Camera_Director>();
                // Within 3, zooming moves the top camera from y 20 to about 12 and the
                // orthographic size from 14 to about 9.1; zooming out brings it back near
                // DefaultY_Pos 20.
                director.smooth = 2f;
                director.DefaultY_Pos = 20f;
                cutout = Scenes.Make("Cutout").AddComponent<CutoutManager>();
                GameObject wall = Scenes.Make("Wall");
                wall.AddComponent<MeshRenderer>();
                cutout.RenderToFade = new[] { wall.AddComponent<CutoutMaterialNear>() };
                cutout.RenderToDisable = new[] { Scenes.Make("Roof").AddComponent<MeshRenderer>() };
            });
            play.Host.Frame();

            helper.gameObject.SetActive(true);
            Assert.Equal(15, helper.GetComponent<CinemachineVirtualCamera>().m_Priority);
            Assert.Same(play.Scenes.CameraProfile, helper.GetComponent<CinemachinePostFX>().m_Profile);
            play.Host.Run(2.05f);
            Assert.False(helper.gameObject.activeSelf);
            Assert.Equal(1, helper.GetComponent<CinemachineVirtualCamera>().m_Priority);

            director.ZoomCamera();
            play.Host.Run(3f);
            Assert.InRange(director.transform.position.y, 11.9f, 12.5f);
            Assert.InRange(director.GetComponent<Camera>().orthographicSize, 9f, 9.2f);
            director.ZoomOutCamera();
            play.Host.Run(3f);
            Assert.InRange(director.transform.position.y, 19.5f, 20f);

            // FadeOut disables the roof renderer at once and, within 0.6, drives _Cutoff on the
            // faded renderer to 1. FadeIn re-enables the roof and drives _Cutoff back to 0; the
            // value is read through a MaterialPropertyBlock.
            cutout.FadeOut();
            Assert.False(cutout.RenderToDisable[0].enabled);
            play.Host.Run(0.6f);
            MaterialPropertyBlock block = new MaterialPropertyBlock();
            cutout.RenderToFade[0].GetComponent<Renderer>().GetPropertyBlock(block);
            Assert.True(block.GetFloat("_Cutoff") >= 1f);
            cutout.FadeIn();
            Assert.True(cutout.RenderToDisable[0].enabled);
            play.Host.Run(0.6f);
            cutout.RenderToFade[0].GetComponent<Renderer>().GetPropertyBlock(block);
            Assert.True(block.GetFloat("_Cutoff") <= 0f);
        }
    }

    [Fact]
    public void RainShowsByDistanceAndHidesUnderARoof()
    {
        using (Play play = new Play())
        {
            play.NewGame();
            RainMaster rain = null;
            GameObject roof = null;
            play.Host.Build(() =>
            {
                rain = Scenes.Make("Rain").AddComponent<RainMaster>();
                rain.RainCamera = Scenes.Make("Rain Camera");
                rain.RainCamera.SetActive(false);
                roof = Scenes.Make("Roof");
                roof.AddComponent<BoxCollider>().isTrigger = true;
                roof.AddComponent<RainZone>().RainCamera = rain.RainCamera;
            });
            // After 2.05 near the origin, the rain camera is on. It stays hidden as long as the
            // robot is inside the RainZone trigger and returns on exit; moving the robot out to z
            // 150 hides it after 2.
            play.Host.Run(2.05f);
            Assert.True(rain.RainCamera.activeSelf);

            play.Host.Enter(Play.Robot, roof);
            Assert.False(rain.RainCamera.activeSelf);
            play.Host.Run(2f);
            Assert.False(rain.RainCamera.activeSelf);
            play.Host.Exit(Play.Robot, roof);
            Assert.True(rain.RainCamera.activeSelf);

            Play.Robot.transform.position = new Vector3(0f, 1f, 150f);
            play.Host.Run(2f);
            Assert.False(rain.RainCamera.activeSelf);
        }
    }
}
