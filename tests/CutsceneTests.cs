/*
 * Tests cutscene triggers, activators and timeline playable behaviours. Cutscene builds an
 * inactive PlayableDirector whose TimelineAsset has the given length and clips, so a test can wire
 * up references or a trigger before anything plays. Play state is read from director.state, and
 * one-time flags are read from PlayerPrefs. Skipping is driven by tapping F4 and stepping frames.
 */
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Timeline;
using Xunit;

/// <summary>Cutscenes.</summary>
public class CutsceneTests
{
    static PlayableDirector Cutscene(string name, double length, params BasicPlayableBehaviour[] clips)
    {
        PlayableDirector director = Scenes.Make(name).AddComponent<PlayableDirector>();
        TimelineAsset timeline = ScriptableObject.CreateInstance<TimelineAsset>();
        timeline.length = length;
        timeline.clips.AddRange(clips);
        director.playableAsset = timeline;
        // The director is left inactive so that nothing plays until a trigger or the test
        // activates it.
        director.gameObject.SetActive(false);
        return director;
    }

    [Fact]
    public void ACutsceneTriggerPlaysItsCutsceneOnceAndKeysSkipIt()
    {
        using (Play play = new Play())
        {
            play.NewGame();
            PlayableDirector cutscene = null;
            GameObject trigger = null, tips = null;
            // The setup is kept as a delegate so the scene can be rebuilt after Cutscene1 is
            // saved, to check that the trigger is not offered again.
            System.Action build = () =>
            {
                CINEMA_DIRECTOR cinema = Scenes.Make("Cinema").AddComponent<CINEMA_DIRECTOR>();
                cutscene = Cutscene("Cutscene", 20);
                cutscene.gameObject.AddComponent<Cutscenes_Manager>().CutscenesCore = cutscene;
                cinema.AllCutscenes = new[] { cutscene.gameObject };
                trigger = Scenes.Make("Cutscene Trigger");
                Cutscene_Trigger cutsceneTrigger = trigger.AddComponent<Cutscene_Trigger>();
                cutsceneTrigger.Collider = trigger.AddComponent<BoxCollider>();
                cutsceneTrigger.Collider.isTrigger = true;
                cutsceneTrigger.CutsceneID = "Cutscene1";
                tips = Scenes.Make("Tips Canvas", null, "TipsCanvas");
            };
            play.Host.Build(build);
            play.Host.Frame();

            // Entering the trigger starts the cutscene, stores Cutscene1 as 1 and disables the
            // trigger collider.
            play.Host.Enter(Play.Robot, trigger);
            Assert.True(CINEMA_DIRECTOR.instance.Playing);
            Assert.Equal(PlayState.Playing, cutscene.state);
            Assert.Equal(1, PlayerPrefs.GetInt("Cutscene1"));
            Assert.False(trigger.GetComponent<BoxCollider>().enabled);

            // The first F4 shows the skip prompt at full alpha. After 1.6 s the skip window has
            // closed, and the two later taps are needed to pause the director.
            play.Host.Tap(KeyCode.F4);
            play.Host.Frame();
            Assert.Equal(1f, Canvas_Director.instance.SceneSkipper.alpha);
            play.Host.Run(1.6f);
            Assert.False(Canvas_Director.CanSkipScene);
            play.Host.Tap(KeyCode.F4);
            play.Host.Frame();
            play.Host.Tap(KeyCode.F4);
            play.Host.Frame();
            Assert.Equal(PlayState.Paused, cutscene.state);
            // Skipping hides the tips canvas, and on the next frame the black screen is in
            // BlackScreenIn.
            Assert.False(tips.activeSelf);
            play.Host.Frame();
            Assert.Equal("BlackScreenIn", Canvas_Director.instance.BlackScreen.GetCurrentAnimatorStateInfo(0).state);

            play.Host.Build(build);
            play.Host.Frame();
            Assert.False(trigger.activeSelf);
        }
    }

    [Fact]
    public void AnActivatorTakesInputAndGivesItBackASecondBeforeTheEnd()
    {
        using (Play play = new Play())
        {
            play.NewGame();
            Cutscene_Activator activator = null;
            Chapter_Part_Setter part = null;
            play.Host.Build(() =>
            {
                activator = play.Zone<Cutscene_Activator>("Himinn Cutscene").GetComponent<Cutscene_Activator>();
                activator.ID_Prefs = "Himinn_Cutscene1";
                activator.NeedDisableInput = true;
                // The timeline is 4 seconds long. Input stays off at 2.9 s and comes back by 3.1
                // s, one second before the end, when the part title is also hidden.
                activator.CutsceneObject = Cutscene("Himinn Timeline", 4).gameObject;
                activator.CutsceneObject.AddComponent<CursceneSkipper>();
                part = Scenes.Make("Part Title").AddComponent<Chapter_Part_Setter>();
            });
            play.Host.Frame();
            PlayableDirector director = activator.CutsceneObject.GetComponent<PlayableDirector>();
            Canvas_Director.instance.HandsGroup = null;

            play.Host.Enter(Play.Robot, activator.gameObject);
            Assert.False(Player_Movement.UserInput);
            Assert.Equal(PlayState.Playing, director.state);
            // Entering records Himinn as the location and stores the cutscene flag.
            Assert.Equal("Himinn", GameData_Saver.Instance.LocalProgressData.Location);
            Assert.Equal(1, PlayerPrefs.GetInt("Himinn_Cutscene1"));
            play.Host.Run(2.9f);
            Assert.False(Player_Movement.UserInput);
            Assert.True(part.gameObject.activeSelf);
            play.Host.Run(0.2f);
            Assert.True(Player_Movement.UserInput);
            Assert.False(part.gameObject.activeSelf);

            play.Host.Tap(KeyCode.F4);
            play.Host.Frame();
            play.Host.Tap(KeyCode.F4);
            play.Host.Frame();
            Assert.Equal(PlayState.Paused, director.state);
            // Once the flag is set, Check deactivates the activator.
            activator.Check();
            Assert.False(activator.gameObject.activeSelf);
        }
    }

    [Fact]
    public void PlayableBehavioursToggleTheirTargetsTakeInputAndResetTheCamera()
    {
        using (Play play = new Play())
        {
            play.NewGame();
            // Naming each exposed reference lets the SetReferenceValue calls below bind the real
            // targets to these keys.
            ToggleComponentPlayable toggle = ScriptableObject.CreateInstance<ToggleComponentPlayable>();
            toggle.Component.exposedName = "component";
            toggle.Animator.exposedName = "animator";
            toggle.EnabledOnEnd = true;
            Input_Switcher input = ScriptableObject.CreateInstance<Input_Switcher>();
            input.Component.exposedName = "robot";
            input.EnabledOnEnd = true;
            CameraPositioner positioner = ScriptableObject.CreateInstance<CameraPositioner>();
            positioner.CameraTransform.exposedName = "camera";
            positioner.DefaultPosition = new Vector3(0f, 2f, -5f);
            PlayableDirector director = null;
            Transform camera = null;
            play.Host.Build(() =>
            {
                director = Cutscene("Timeline", 2, toggle, input, positioner);
                director.playOnAwake = false;
                camera = Scenes.Make("Cutscene Camera").transform;
            });
            Animator animator = Canvas_Director.instance.DeathScreen;
            director.SetReferenceValue("component", Canvas_Director.instance);
            director.SetReferenceValue("animator", animator);
            director.SetReferenceValue("robot", Player_Movement.instance);
            director.SetReferenceValue("camera", camera);
            director.gameObject.SetActive(true);

            // While playing, the canvas director, the death-screen animator and the player input
            // are off. The camera is moved to (9,9,9) so its reset can be seen.
            director.Play();
            Assert.False(Canvas_Director.instance.enabled);
            Assert.False(animator.enabled);
            Assert.False(Player_Movement.UserInput);
            camera.localPosition = new Vector3(9f, 9f, 9f);

            // After 2.1 s the 2-second timeline has paused. EnabledOnEnd has re-enabled every
            // target, and the camera is back at DefaultPosition.
            play.Host.Run(2.1f);
            Assert.Equal(PlayState.Paused, director.state);
            Assert.True(Canvas_Director.instance.enabled);
            Assert.True(animator.enabled);
            Assert.True(Player_Movement.UserInput);
            Assert.Equal(new Vector3(0f, 2f, -5f), camera.localPosition);
        }
    }
}
