/*
 * Checks how FlegmaWorldLevel shapes the Himinn scene, the good and bad endings, the horn puzzle
 * that moves the level up and down, and a loader that saves a location before going to Himinn. The
 * level, progress flags and location are written straight into the saved progress before
 * continuing or restarting. The tests then read back active objects, scene names, achievements and
 * camera noise.
 */
using Cinemachine;
using Cinemachine.PostFX;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>The world condition, the horn puzzle and the endings.</summary>
public class WorldTests
{
    /// <summary>
    /// Name of the active scene, used to follow scene loads.
    /// </summary>
    static string Scene { get { return SceneManager.GetActiveScene().name; } }

    /// <summary>
    /// The live progress record, which the tests edit directly before loading.
    /// </summary>
    static Progress Data { get { return GameData_Saver.Instance.LocalProgressData; } }

    [Fact]
    public void TheWorldLevelPicksFlegmObjectsProfilesAchievementAndEndings()
    {
        using (Play play = new Play())
        {
            // Level 2 shows Flegma_Objects[1] and uses WorldProfiles[1], so both are indexed by
            // level minus one. Level 3 below uses index 2 and also grants WorldHazard.
            Data.FlegmaWorldLevel = 2;
            play.ContinueIn("Himinn");
            Spawn_Position spawn = Spawn_Position.instance;
            Assert.True(spawn.Flegma_Objects[1].gameObject.activeSelf);
            Assert.False(spawn.Flegma_Objects[2].gameObject.activeSelf);
            Assert.Same(play.Scenes.WorldProfiles[1], GameObject.FindGameObjectWithTag("Camera").GetComponentInChildren<CinemachinePostFX>().m_Profile);
            Assert.Equal(0, Achievments.instance.WorldHazard);

            Data.FlegmaWorldLevel = 3;
            spawn.DetermineWorldCondition();
            Assert.True(spawn.Flegma_Objects[2].gameObject.activeSelf);
            Assert.Equal(1, Achievments.instance.WorldHazard);

            // A level of -1 starts the full good ending. It returns to Main_Menu between 84.9 and
            // 85.1 seconds later.
            Data.FlegmaWorldLevel = -1;
            spawn.DetermineWorldCondition();
            Assert.True(spawn.Full_GoodEnding.gameObject.activeSelf);
            Assert.Equal(PlayState.Playing, spawn.Full_GoodEnding.state);
            play.Host.Run(84.9f, 0.1f);
            Assert.Equal("Himinn", Scene);
            play.Host.Run(0.2f);
            Assert.Equal("Main_Menu", Scene);
        }
    }

    [Fact]
    public void AboveLevelThreeTheBadEndingPlaysOrTheOutroLoads()
    {
        using (Play play = new Play())
        {
            // At level 4 with GameProgress[2] set, the bad ending plays and reaches Main_Menu by
            // 95.1 seconds.
            Data.FlegmaWorldLevel = 4;
            Data.GameProgress[2] = 1;
            play.ContinueIn("Himinn");
            Assert.True(Spawn_Position.instance.Full_BadEnding.gameObject.activeSelf);
            play.Host.Run(95.1f, 0.1f);
            Assert.Equal("Main_Menu", Scene);

            // With GameProgress[2] cleared, continuing from Himinn at this level loads Outro
            // instead. One frame after a Jump press 2 seconds in, the scene is still Outro; 1.1
            // seconds later it is Labirinth.
            Data.GameProgress[2] = 0;
            Data.Location = "Himinn";
            GameData_Saver.Instance.Save();
            play.Restart();
            play.Host.Click("Continue");
            Assert.True(play.Host.RunUntil(() => Scene == "Outro", 4f));
            play.Host.Run(2f);
            play.Host.Press("Jump");
            play.Host.Frame();
            Assert.Equal("Outro", Scene);
            play.Host.Run(1.1f);
            Assert.Equal("Labirinth", Scene);
        }
    }

    [Fact]
    public void TheHornPuzzleCyclesItsCallsAndAnswersChangeTheWorldLevel()
    {
        using (Play play = new Play())
        {
            play.NewGame();
            Mechanism_Device device = null;
            FlegmaShip ship = null;
            play.Host.Build(() =>
            {
                ship = Scenes.Make("Flegma Ship").AddComponent<FlegmaShip>();
                ship.gameObject.AddComponent<AudioSource>();
                ship.Horn = ScriptableObject.CreateInstance<AudioFX>();
                ship.Horn.Audio_clip = new[] { new AudioClip() };
                GameObject mechanism = Scenes.Make("Mechanism");
                mechanism.AddComponent<Quest_Object>().ID = "Mechanism";
                device = mechanism.AddComponent<Mechanism_Device>();
                device.HornCalls = new[] { mechanism.AddComponent<AudioSource>(), mechanism.AddComponent<AudioSource>(), mechanism.AddComponent<AudioSource>() };
                device.MechanismCalls = new[] { mechanism.AddComponent<AudioSource>(), mechanism.AddComponent<AudioSource>(), mechanism.AddComponent<AudioSource>() };
                device.PrismCir = Scenes.Make("Prism Circle").AddComponent<Animator>();
                device.PrismChr = Scenes.Make("Prism Cross").AddComponent<Animator>();
                device.PrismT = Scenes.Make("Prism Triangle").AddComponent<Animator>();
                foreach (Animator prism in new[] { device.PrismCir, device.PrismChr, device.PrismT })
                {
                    prism.gameObject.AddComponent<Quest_Object>().ID = prism.name;
                }
                device.CutsceneWrongButton = Scenes.Make("Wrong Button Cutscene").AddComponent<PlayableDirector>();
                device.CutsceneWrongButton.playOnAwake = false;
            });
            play.Host.Frame();
            // The Mechanism quest reads its Mechanism_coin pref through LoadPrefs before the
            // puzzle starts.
            PlayerPrefs.SetInt("Mechanism_coin", 1);
            device.GetComponent<Quest_Object>().LoadPrefs();
            CinemachineBasicMultiChannelPerlin noise = Object.FindObjectOfType<StaticVirtualCameraPosition>().GetComponent<CinemachineBasicMultiChannelPerlin>();
            Data.FlegmaWorldLevel = 2;

            // Before StartEpilogue, the circle horn only plays its matching mechanism call, and
            // the level stays at 2.
            device.ActivateCircleHorn();
            Assert.True(device.MechanismCalls[0].isPlaying);
            Assert.Equal(2, Data.FlegmaWorldLevel);

            // StartEpilogue opens with the circle call, plays HornCalls[0] and sets the camera
            // noise frequency gain to 1000.
            device.StartEpilogue();
            Assert.Equal(Mechanism_Device.CurrentCall.Cir, device.CallType);
            Assert.True(device.HornCalls[0].isPlaying);
            Assert.Equal(1000f, noise.m_FrequencyGain);
            // Answering the circle call with the circle horn lowers the level from 2 to 1 and
            // plays CutsceneWrongButton. 0.6 seconds later, level 1 shows Flegma_Objects[0] and
            // the level display gets ShowLevel.
            device.ActivateCircleHorn();
            Assert.Equal(1, Data.FlegmaWorldLevel);
            Assert.Equal(PlayState.Playing, device.CutsceneWrongButton.state);
            play.Host.Run(0.6f);
            Assert.True(Spawn_Position.instance.Flegma_Objects[0].gameObject.activeSelf);
            Assert.Contains("ShowLevel", Canvas_Director.instance.WorldFlegmaLevel.triggers);
            // The triangle horn then raises the level back to 2.
            device.ActivateTriangeHorn();
            Assert.Equal(2, Data.FlegmaWorldLevel);

            // After 8 seconds the call cycles to Chr. The cross horn at this point leaves the
            // level at 2.
            play.Host.Run(8f);
            Assert.Equal(Mechanism_Device.CurrentCall.Chr, device.CallType);
            device.ActivateChristHorn();
            Assert.Equal(2, Data.FlegmaWorldLevel);

            // TheEnd sets HornCalls[1] to volume 0, and the call stays at Chr for 8 more seconds.
            device.TheEnd();
            Assert.Equal(0f, device.HornCalls[1].volume);
            play.Host.Run(8f);
            Assert.Equal(Mechanism_Device.CurrentCall.Chr, device.CallType);

            // The ship horn plays its audio and sets the noise amplitude gain to 2. 6.1 seconds
            // later the frequency gain is back at 5.
            ship.PlayHorn();
            Assert.True(ship.GetComponent<AudioSource>().isPlaying);
            Assert.Equal(2f, noise.m_AmplitudeGain);
            play.Host.Run(6.1f);
            Assert.Equal(5f, noise.m_FrequencyGain);
        }
    }

    [Fact]
    public void TheBadSceneLoaderSavesItsLocationAndLoadsHiminn()
    {
        using (Play play = new Play())
        {
            play.NewGame();
            GameObject loader = null;
            play.Host.Build(() =>
            {
                loader = Scenes.Make("Bad Loader");
                loader.AddComponent<BoxCollider>().isTrigger = true;
                loader.AddComponent<SceneLoad_Bad>().NextSceneName = "Labirinth";
            });
            play.Host.Frame();

            // The robot entering the loader leaves the scene at Intro. The main camera entering it
            // loads Himinn, with Labirinth saved as Location both in memory and in the save file's
            // JSON.
            play.Host.Enter(Play.Robot, loader);
            play.Host.Frame();
            Assert.Equal("Intro", Scene);
            play.Host.Enter(GameObject.FindGameObjectWithTag("MainCamera"), loader);
            play.Host.Frame();
            Assert.Equal("Himinn", Scene);
            Assert.Equal("Labirinth", Data.Location);
            Assert.Contains("\"Location\":\"Labirinth\"", System.IO.File.ReadAllText(play.SaveFile));
        }
    }
}
