/*
 * Exercises ambient scene components through a Play session. Each test starts a new game, builds
 * its objects inside play.Host.Build, advances time with Frame, Run or RunUntil, and then asserts
 * on renderer property blocks, lights, particle emission, transforms, animator parameters and
 * event counters. The Value helper reads a float shader property back from a renderer so that
 * per-frame samples can be compared with each other. Objects are captured into locals that the
 * build lambda assigns, so those locals can only be used after Build returns. Each Play is
 * disposed by its using block.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using Xunit;

/// <summary>Ambient effects change what their code says over time or on their trigger.</summary>
public class AmbientTests
{
    /// <summary>
    /// Reads the named float from the component's renderer property block. A missing key or a
    /// non-float value gives NaN instead, so an InRange check or an ordering comparison against
    /// that sample fails rather than passing.
    /// </summary>
    static float Value(Component c, string property)
    {
        MaterialPropertyBlock block = new MaterialPropertyBlock();
        c.GetComponent<Renderer>().GetPropertyBlock(block);
        return block.values.TryGetValue(property, out object v) && v is float f ? f : float.NaN;
    }

    [Fact]
    public void MaterialValuesPingPongScrollAndGlow()
    {
        using (Play play = new Play())
        {
            play.NewGame();
            AnimatedMoss moss = null;
            Moss parallax = null;
            NormalMapChanger scroll = null;
            ChangeEmissionColor glow = null;
            // The glow colour and power are set inside the build, before any frame runs, so the
            // first emission read later can be checked as red times 2.
            play.Host.Build(() =>
            {
                moss = Play.Part<AnimatedMoss>("Animated Moss");
                parallax = Play.Part<Moss>("Moss");
                scroll = Play.Part<NormalMapChanger>("Slime");
                glow = Play.Part<ChangeEmissionColor>("Glow");
                glow.ColorOfEmission = Color.red;
                glow.EmissionPower = 2f;
            });
            List<float> bumps = new List<float>(), parallaxes = new List<float>();
            // Samples both moss properties once per frame for 300 frames, which is long enough to
            // see the bump scale fall and rise again.
            for (int i = 0; i < 300; i++)
            {
                play.Host.Frame();
                bumps.Add(Value(moss, "_BumpScale"));
                parallaxes.Add(Value(parallax, "_Parallax"));
            }
            // The bump scale peaks near 1. The samples must go down from frame 0 to frame 100 and
            // back up by frame 150, which is the shape of a ping-pong and not of a one-way ramp.
            Assert.InRange(bumps.Max(), 0.99f, 1.01f);
            Assert.True(bumps[50] < bumps[0] && bumps[50] > bumps[100] && bumps[150] > bumps[100]);
            // Parallax must peak near 0.08, and the final sample must sit below that peak, so the
            // value cannot simply climb and then hold at its maximum.
            Assert.InRange(parallaxes.Max(), 0.079f, 0.081f);
            Assert.True(parallaxes.Last() < parallaxes.Max());
            MaterialPropertyBlock block = new MaterialPropertyBlock();
            scroll.GetComponent<Renderer>().GetPropertyBlock(block);
            // _MainTex_ST packs tiling in x,y and offset in z,w. A w below -4 after 300 frames
            // shows that the slime texture offset has kept scrolling in the negative direction.
            Assert.True(((Vector4)block.values["_MainTex_ST"]).w < -4f);
            scroll.Speed = 0f;
            // One frame lets the zero Speed take effect before the snapshot. The offset must then
            // stay identical across the following 0.1 seconds.
            play.Host.Frame();
            scroll.GetComponent<Renderer>().GetPropertyBlock(block);
            Vector4 paused = (Vector4)block.values["_MainTex_ST"];
            play.Host.Run(0.1f);
            scroll.GetComponent<Renderer>().GetPropertyBlock(block);
            Assert.Equal(paused, block.values["_MainTex_ST"]);
            glow.GetComponent<Renderer>().GetPropertyBlock(block);
            // Emission is the colour times the power. Color multiplication scales alpha as well,
            // so red times 2 is (2,0,0,2).
            Assert.Equal(Color.red * 2f, block.values["_EmissionColor"]);
            glow.OnUpdate = true;
            // With OnUpdate set, a change to green at power 1 is still expected to leave the
            // emission at red times 2 after one frame.
            glow.ChangeColor(Color.green, 1f);
            play.Host.Frame();
            glow.GetComponent<Renderer>().GetPropertyBlock(block);
            Assert.Equal(Color.red * 2f, block.values["_EmissionColor"]);
        }
    }

    [Fact]
    public void LightsBlinkAndParticlesSwitchAsTimedOrTriggered()
    {
        using (Play play = new Play())
        {
            play.NewGame();
            Light blinker = null, far = null, seenLight = null;
            ParticleSystem seenPuff = null, puff = null, sparks = null, steam = null;
            Objects_Diactivator hider = null;
            Organic_Pipe pipe = null;
            int entered = 0, exited = 0;
            GameObject special = null, lightZone = null;
            play.Host.Build(() =>
            {
                blinker = Scenes.Make("Blinker").AddComponent<Light>();
                Light_Blinker blink = blinker.gameObject.AddComponent<Light_Blinker>();
                // The blinker averages speed 1 and intensity 3. The 360-frame sample later must
                // contain an exact 0 and at least one value of 2 or more.
                blink.AverageSpeed = 1f;
                blink.AverageIntensity = 3f;
                far = Scenes.Make("Far Light").AddComponent<Light>();
                // The far light sits 200 units along z and carries both optimizers. It is expected
                // to be disabled until the host reports it as seen.
                far.transform.position = new Vector3(0f, 0f, 200f);
                far.gameObject.AddComponent<Effect_Optimizer>();
                far.gameObject.AddComponent<LightAdvancedOptimizer>();
                seenLight = Scenes.Make("Near Light").AddComponent<Light>();
                seenLight.gameObject.AddComponent<LightAdvancedOptimizer>();
                seenPuff = Scenes.Make("Seen Puff").AddComponent<ParticleSystem>();
                seenPuff.gameObject.AddComponent<Effect_Optimizer>();
                Particles_Director director = Scenes.Make("Particles").AddComponent<Particles_Director>();
                // The director's container is its own transform, so Puff, which is parented to it,
                // is one of the systems that ActivateEmission switches on.
                director.ParticlesContainer = director.transform;
                puff = Scenes.Make("Puff", director.transform).AddComponent<ParticleSystem>();
                sparks = Scenes.Make("Sparks").AddComponent<ParticleSystem>();
                // With Time 1, Sparks is expected to start with emission off and its object still
                // active, and to deactivate by the time 4.5 seconds have run.
                sparks.gameObject.AddComponent<Particle_Diactivator>().Time = 1f;
                hider = Scenes.Make("Hider").AddComponent<Objects_Diactivator>();
                hider.ListOfObjects.Add(Scenes.Make("Lamp").AddComponent<MeshRenderer>());
                pipe = Play.Part<Organic_Pipe>("Pipe");
                pipe.Trigger_Name = "Squeeze";
                pipe.Bool_Name = "";
                // With an empty Bool_Name and FromStart set, the pipe is expected to fire its
                // Squeeze trigger and play audio on its own once time runs. The single clip gives
                // AudioSteamFX something to play.
                pipe.FromStart = true;
                pipe.AudioSteamFX = ScriptableObject.CreateInstance<AudioFX>();
                pipe.AudioSteamFX.Audio_clip = new[] { new AudioClip() };
                // Steam is parented under the pipe and not under the director's container, and its
                // emission is expected to stay off after ActivateEmission.
                steam = Scenes.Make("Steam", pipe.transform).AddComponent<ParticleSystem>();
                special = Play.Part<SpecialLightOptimization>("Special Light Zone").gameObject;
                // Both zones feed the same entered and exited counters, so two enter/exit pairs
                // must give 2 and 2.
                special.GetComponent<SpecialLightOptimization>().OnEnter.AddListener(() => entered++);
                special.GetComponent<SpecialLightOptimization>().OnExit.AddListener(() => exited++);
                lightZone = Play.Part<TriggerLightOptimization>("Light Zone").gameObject;
                lightZone.GetComponent<TriggerLightOptimization>().EnterLightManager.AddListener(() => entered++);
                lightZone.GetComponent<TriggerLightOptimization>().ExitLightManager.AddListener(() => exited++);
            });
            // One frame lets start-up run, and Puff is checked as off before ActivateEmission
            // turns it on.
            play.Host.Frame();
            Assert.False(puff.emission.enabled);
            Object.FindObjectOfType<Particles_Director>().ActivateEmission();
            Assert.True(puff.emission.enabled);
            Assert.False(steam.emission.enabled);

            List<float> intensities = new List<float>();
            for (int i = 0; i < 360; i++)
            {
                play.Host.Frame();
                intensities.Add(blinker.intensity);
            }
            Assert.Contains(0f, intensities);
            Assert.Contains(intensities, v => v >= 2f);
            Assert.False(far.enabled);
            // The far light turns on when seen and off again when unseen. The near light, which
            // has only LightAdvancedOptimizer, stays enabled after being reported unseen. The seen
            // puff's emission follows its visibility.
            play.Host.Seen(far.gameObject, true);
            Assert.True(far.enabled);
            play.Host.Seen(far.gameObject, false);
            play.Host.Seen(seenLight.gameObject, false);
            Assert.False(far.enabled);
            Assert.True(seenLight.enabled);
            play.Host.Seen(seenPuff.gameObject, false);
            Assert.False(seenPuff.emission.enabled);
            play.Host.Seen(seenPuff.gameObject, true);
            Assert.True(seenPuff.emission.enabled);
            Assert.False(sparks.emission.enabled);
            Assert.True(sparks.gameObject.activeSelf);
            // After 4.5 seconds the Sparks object is inactive, and the pipe, which runs from
            // start, has set Squeeze and is playing audio.
            play.Host.Run(4.5f);
            Assert.False(sparks.gameObject.activeSelf);
            Assert.Contains("Squeeze", pipe.GetComponent<Animator>().triggers);
            Assert.True(pipe.GetComponent<AudioSource>().isPlaying);

            // Deactivate and Activate toggle the enabled flag of each listed renderer, here the
            // single Lamp.
            hider.DiactivateObjects();
            Assert.False(hider.ListOfObjects[0].enabled);
            hider.ActivateObjects();
            Assert.True(hider.ListOfObjects[0].enabled);

            // The robot enters and leaves each zone once. The totals of 2 and 2 therefore mean
            // each zone raised its enter and exit events exactly once.
            foreach (GameObject zone in new[] { special, lightZone })
            {
                play.Host.Enter(Play.Robot, zone);
                play.Host.Exit(Play.Robot, zone);
            }
            Assert.Equal(2, entered);
            Assert.Equal(2, exited);
        }
    }

    [Fact]
    public void MoversRotateFollowLerpAndLook()
    {
        using (Play play = new Play())
        {
            play.NewGame();
            Transform scaled = null, spinner = null, turner = null, follower = null, lerper = null, orbiter = null, dragger = null, looker = null;
            play.Host.Build(() =>
            {
                Random_Scale_And_Rot random = Scenes.Make("Random Rock").AddComponent<Random_Scale_And_Rot>();
                // The scale range is 2 to 3. The test expects x and z to be equal and within that
                // range after one second.
                random.MinMaxScale = new Vector2(2f, 3f);
                scaled = random.transform;
                Play.Part<RandomAnimationStart>("Random Anim").ClipName = "Idle";
                LocalRotationManager spin = Scenes.Make("Spinner").AddComponent<LocalRotationManager>();
                spin.Axis = Vector3.up;
                // At 90 degrees per second about up, one second of Run gives a yaw of 90 within 2
                // degrees.
                spin.Speed = 90f;
                spinner = spin.transform;
                ObjTransformer turn = Scenes.Make("Turner").AddComponent<ObjTransformer>();
                turn.RotationAxis = Vector3.up;
                // A speed of π/2 is the same quarter turn per second in radians, so the turner
                // gets the same 90-degree check.
                turn.speed = (float)System.Math.PI / 2f;
                turner = turn.transform;
                Object_Follow follow = Scenes.Make("Follower").AddComponent<Object_Follow>();
                // The follower starts 5 above the origin. After the robot moves 3 along x and one
                // frame runs, it must be exactly at (3,5,0).
                follow.transform.position = new Vector3(0f, 5f, 0f);
                follow.ObjectFollow = Play.Robot.transform;
                follower = follow.transform;
                Object_Lerp lerp = Scenes.Make("Lerper").AddComponent<Object_Lerp>();
                lerp.transform.position = new Vector3(0f, 0f, 10f);
                lerp.BotPos = new Vector3(0f, 0f, 12f);
                // The lerper starts at z 10, between TopPos 8 and BotPos 12, and must stay inside
                // that range.
                lerp.TopPos = new Vector3(0f, 0f, 8f);
                lerp.speed = 5f;
                lerper = lerp.transform;
                CameraRotate orbit = Scenes.Make("Orbiter").AddComponent<CameraRotate>();
                orbit.transform.position = new Vector3(10f, 0f, 0f);
                orbit.FocusObject = Scenes.Make("Focus").transform;
                // Orbiting at 90 degrees per second around the focus, from a distance of 10 on x,
                // one second later the orbiter is expected near z -10.
                orbit.RotationSpeed = 90f;
                orbiter = orbit.transform;
                CameraRotator drag = Scenes.Make("Dragger").AddComponent<CameraRotator>();
                drag.transform.position = new Vector3(10f, 0f, 0f);
                drag.Target = orbit.FocusObject.gameObject;
                // With Mouse X held at 1, the dragger must not move during the first second. After
                // mouse 1 is also pressed for a second, it reaches the same z -10 as the orbiter.
                drag.sensitivity = 90f;
                dragger = drag.transform;
                looker = Scenes.Make("Looker").AddComponent<AlwaysLookAt>().transform;
                looker.position = new Vector3(0f, 0f, -10f);
            });
            play.Host.SetAxis("Mouse X", 1f);
            play.Host.Run(1f);
            Assert.InRange(scaled.localScale.x, 2f, 3f);
            Assert.Equal(scaled.localScale.x, scaled.localScale.z);
            Assert.Equal("Idle", Object.FindObjectOfType<RandomAnimationStart>().GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).state);
            Assert.InRange(spinner.eulerAngles.y, 88f, 92f);
            Assert.InRange(turner.eulerAngles.y, 88f, 92f);
            Assert.Equal(new Vector3(10f, 0f, 0f), dragger.position);
            Assert.InRange(orbiter.position.z, -10.1f, -9.9f);
            Play.Robot.transform.position += new Vector3(3f, 0f, 0f);
            play.Host.Frame();
            Assert.Equal(new Vector3(3f, 5f, 0f), follower.position);
            Assert.InRange(lerper.position.z, 8f, 12f);
            // The looker's forward must point within 1 degree of the object tagged UICamera.
            Assert.True(Vector3.Angle(looker.forward, GameObject.FindGameObjectWithTag("UICamera").transform.position - looker.position) < 1f);

            play.Host.Press("mouse 1");
            play.Host.Run(1f);
            Assert.InRange(dragger.position.z, -10.1f, -9.9f);
        }
    }

    [Fact]
    public void TriggeredAndEnabledEventsFireAsCoded()
    {
        using (Play play = new Play())
        {
            play.NewGame();
            Grass grass = null;
            FlegmaGirl girl = null;
            AudioZone music = null;
            SnailTipper snail = null;
            UniversalTriggerEvent forward = null;
            UniversalAnimatorEvent animatorEvent = null;
            Universal_OnEnableActivator onEnable = null;
            int fired = 0, enabled = 0, disabled = 0, animationEvents = 0;
            play.Host.Build(() =>
            {
                grass = Play.Part<Grass>("Grass");
                girl = Play.Part<FlegmaGirl>("Flegma Girl");
                music = Play.Part<AudioZone>("Music Zone");
                // The music volume starts at 0 with a MaxVolume of 0.6, so the checks below show a
                // fade in each direction.
                music.MaxVolume = 0.6f;
                music.GetComponent<AudioSource>().volume = 0f;
                snail = Play.Part<SnailTipper>("Snail");
                forward = Play.Part<UniversalTriggerEvent>("One Way");
                forward.TagToCheck = "Player";
                forward.ForwardDirection = true;
                forward.OnTriggerEvent.AddListener(() => fired++);
                animatorEvent = Play.Part<UniversalAnimatorEvent>("Animated Door");
                animatorEvent.BoolAnimName = "Open";
                animatorEvent.OnAnimationEvent.AddListener(() => animationEvents++);
                animatorEvent.OnAnimationEvent1.AddListener(() => animationEvents += 10);
                onEnable = Scenes.Make("Switch On").AddComponent<Universal_OnEnableActivator>();
                onEnable.OnEnableEvent.AddListener(() => enabled++);
                onEnable.OnDisableEvent.AddListener(() => disabled++);
            });
            play.Host.Frame();

            // Two passes in and out of the grass, each holding 0.05 seconds, must set the Impact
            // trigger.
            for (int i = 0; i < 2; i++)
            {
                play.Host.Enter(Play.Robot, grass.gameObject);
                play.Host.Run(0.05f);
                play.Host.Exit(Play.Robot, grass.gameObject);
            }
            Assert.Contains("Impact", grass.GetComponent<Animator>().triggers);
            play.Host.Enter(Play.Robot, girl.gameObject);
            Assert.Contains("Close", girl.GetComponent<Animator>().triggers);
            // After Close fires, 1.05 seconds later the girl's object is inactive.
            play.Host.Run(1.05f);
            Assert.False(girl.gameObject.activeSelf);

            music.VolumeUpFunc();
            play.Host.Run(3.5f);
            // After rising for 3.5 s, the volume sits between 0.6 and 0.63. After VolumeDownFunc
            // and 3.6 s more, it is exactly 0.
            Assert.InRange(music.GetComponent<AudioSource>().volume, 0.6f, 0.63f);
            music.VolumeDownFunc();
            play.Host.Run(3.6f);
            Assert.Equal(0f, music.GetComponent<AudioSource>().volume);
            // Cutting the rise short after 0.5 s must still leave the volume at exactly 0 once 1.5
            // s of fading down have run.
            music.VolumeUpFunc();
            play.Host.Run(0.5f);
            music.VolumeDownFunc();
            play.Host.Run(1.5f);
            Assert.Equal(0f, music.GetComponent<AudioSource>().volume);

            play.Host.Enter(Play.Robot, snail.gameObject);
            // The Nearby bool follows the robot in and out of the snail's trigger.
            Assert.True(snail.GetComponent<Animator>().GetBool("Nearby"));
            play.Host.Exit(Play.Robot, snail.gameObject);
            Assert.False(snail.GetComponent<Animator>().GetBool("Nearby"));

            play.Host.Enter(Play.Robot, forward.gameObject);
            // The second entry, made with the robot facing -z, must not fire, which leaves the
            // count at 1.
            Play.Robot.transform.forward = -Vector3.forward;
            play.Host.Enter(Play.Robot, forward.gameObject);
            Assert.Equal(1, fired);

            animatorEvent.PlayAnimationViaBool(true);
            animatorEvent.LaunchEvent();
            animatorEvent.LaunchEvent1();
            Assert.True(animatorEvent.GetComponent<Animator>().GetBool("Open"));
            // LaunchEvent adds 1 and LaunchEvent1 adds 10, so a total of 11 means each fired
            // exactly once.
            Assert.Equal(11, animationEvents);

            onEnable.gameObject.SetActive(false);
            onEnable.gameObject.SetActive(true);
            // One disable/enable cycle adds one to each counter. An enabled count of 2 therefore
            // includes the enable that happened when the object was made.
            Assert.Equal(2, enabled);
            Assert.Equal(1, disabled);

            // Activating the first blob in the controller's list must start its audio and give its
            // animator a speed between 0.5 and 1.
            GameObject blob = Flegma_Controller.instance.ListOfFlegm[0];
            blob.SetActive(true);
            Assert.True(blob.GetComponent<AudioSource>().isPlaying);
            Assert.InRange(blob.GetComponent<Animator>().speed, 0.5f, 1f);
        }
    }
}
