/*
 * Tests for the TV gripper that carries the robot into the Labirinth scene, the labyrinth exits
 * that change FlegmaWorldLevel, the TV progress objects and the TV creature's states. Gripper
 * builds a complete TVGRIPPER with its channels, camera, loader prefab and grip hands; Grip then
 * enters the robot into the TV trigger and afterwards into the hands trigger. Progress is read and
 * written through LocalProgressData, and scene changes are awaited by polling the active scene
 * name.
 */
using Cinemachine;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>TV creatures and the labyrinth.</summary>
public class LabyrinthTests
{
    static string Scene { get { return SceneManager.GetActiveScene().name; } }

    static Progress Data { get { return GameData_Saver.Instance.LocalProgressData; } }

    static TVGRIPPER Gripper(Play play)
    {
        TVGRIPPER tv = null;
        play.Host.Build(() =>
        {
            GameObject body = Scenes.Make("TV");
            body.transform.position = new Vector3(8f, 0f, 8f);
            body.AddComponent<SphereCollider>().isTrigger = true;
            body.AddComponent<Animator>();
            // Five AudioSources on the TV body itself.
            for (int i = 0; i < 5; i++)
            {
                body.AddComponent<AudioSource>();
            }
            Scenes.Make("Screen Light", body.transform).AddComponent<Light>();
            Scenes.Make("TV Camera", body.transform).AddComponent<CinemachineVirtualCamera>();
            tv = body.AddComponent<TVGRIPPER>();
            tv.Channels = Scenes.Make("Channels", body.transform).transform;
            // Child 0 is Razor, the channel the charge test waits to see active.
            foreach (string channel in new[] { "Razor", "Noise", "Static" })
            {
                Scenes.Make(channel, tv.Channels);
            }
            tv.LabyrinthSpawner = play.Scenes.LabyrinthLoaderPrefab;
            tv.GripHands = Scenes.Make("Hands", body.transform);
            tv.GripHands.transform.localPosition = Vector3.up;
            tv.GripHands.AddComponent<SphereCollider>().isTrigger = true;
            // The hands carry an UnlockAchievement for ACH_TV and a TV_Holder; after Grip the
            // robot is parented to these hands.
            tv.GripHands.AddComponent<UnlockAchievement>().CurrentAchievment = Achievement.ACH_TV;
            tv.GripHands.AddComponent<TV_Holder>();
        });
        play.Host.Frame();
        return tv;
    }

    static void Grip(Play play, TVGRIPPER tv)
    {
        // The robot enters the TV body first, then the hands.
        play.Host.Enter(Play.Robot, tv.gameObject);
        play.Host.Enter(Play.Robot, tv.GripHands);
    }

    [Fact]
    public void ATVTakesTheRobotToTheLabyrinthWhoseReturnKeepsTheSpotAndLowersTheWorldLevel()
    {
        using (Play play = new Play())
        {
            play.NewGame();
            // All skins are worn, the world level starts at 2, and the robot stands at the TV's
            // spot.
            Data.Skin = new System.Collections.Generic.List<int> { 1, 1, 1 };
            Data.FlegmaWorldLevel = 2;
            Play.Robot.transform.position = new Vector3(8f, 1f, 8f);
            TVGRIPPER tv = Gripper(play);

            Grip(play, tv);
            // Gripping slows time to 0.4 and takes input away, and DisturbingIdeas becomes 1.
            // After 9.1, time is back to 1, the TV camera has priority 15 and the robot's x is
            // stored in LabSpawnX.
            Assert.Equal(0.4f, Time.timeScale);
            Assert.Equal(tv.GripHands.transform, Play.Robot.transform.parent);
            Assert.Equal(1, Achievments.instance.DisturbingIdeas);
            Assert.False(Player_Movement.UserInput);
            play.Host.Run(9.1f);
            Assert.Equal(1f, Time.timeScale);
            Assert.Equal(15, tv.GetComponentInChildren<CinemachineVirtualCamera>().m_Priority);
            Vector3 takenAt = Play.Robot.transform.position;
            Assert.Equal(takenAt.x, PlayerPrefs.GetFloat("LabSpawnX"));
            play.Host.Run(2.1f);
            // 2.1 later the loader clone stands where the robot was taken. Entering it records
            // Intro as the return location and loads Labirinth within 6.
            GameObject loader = GameObject.Find("Labyrinth Loader(Clone)");
            Assert.Equal(takenAt, loader.transform.position);

            play.Host.Enter(Play.Robot, loader);
            Assert.Equal("Intro", Data.ReturnLocationFromLabyrinth);
            Assert.True(play.Host.RunUntil(() => Scene == "Labirinth", 6f));
            play.Host.Run(0.5f);
            // Flegm reads 0 after 0.5 in the labyrinth and 0.1 three units later, compared to 3
            // decimals.
            Assert.Equal(0f, Data.Robot_Flegm);
            play.Host.Run(3f);
            Assert.Equal(0.1f, Data.Robot_Flegm, 3);

            // The good exit lowers the level from 2 to 1 and sets Location to Intro. Back there,
            // the LabyrinthSpawn object and the robot are at takenAt; input stays off during the
            // Detrans trigger and returns after 1.
            play.Host.Enter(Play.Robot, GameObject.Find("Location Exit"));
            Assert.Equal(1, Data.FlegmaWorldLevel);
            Assert.Equal("Intro", Data.Location);
            Assert.True(play.Host.RunUntil(() => Scene == "Intro", 6f));
            play.Host.Run(0.1f);
            Assert.Equal(takenAt, GameObject.FindGameObjectWithTag("LabyrinthSpawn").transform.position);
            Assert.Equal(takenAt, Play.Robot.transform.position);
            Assert.False(Player_Movement.UserInput);
            Assert.Contains("Detrans", Play.Robot.GetComponentInChildren<Animator>().triggers);
            play.Host.Run(1f);
            Assert.True(Player_Movement.UserInput);
        }
    }

    [Fact]
    public void AChargeOnTheRazorChannelFreesTheRobot()
    {
        using (Play play = new Play())
        {
            play.NewGame();
            TVGRIPPER tv = Gripper(play);
            Grip(play, tv);
            GameObject razor = tv.Channels.GetChild(0).gameObject;

            // Once Razor is active within 8, charging the TV restores time scale 1, unparents the
            // robot and returns input; 1.05 later the TV is inactive.
            Assert.True(play.Host.RunUntil(() => razor.activeSelf, 8f));
            play.Charge(tv.gameObject);

            Assert.Equal(1f, Time.timeScale);
            Assert.Null(Play.Robot.transform.parent);
            Assert.True(Player_Movement.UserInput);
            play.Host.Run(1.05f);
            Assert.False(tv.gameObject.activeSelf);
        }
    }

    [Fact]
    public void BadReturnsRaiseTheWorldLevelUpToFourAndGoodOnesLowerItDownToZero()
    {
        using (Play play = new Play())
        {
            Data.Skin = new System.Collections.Generic.List<int> { 1, 1, 1 };
            // Starts the game directly in Labirinth with all skins worn.
            play.ContinueIn("Labirinth");
            Scene_Loader bad = GameObject.Find("Bad Exit").GetComponent<Scene_Loader>();
            Scene_Loader good = GameObject.Find("Location Exit").GetComponent<Scene_Loader>();
            // Sets a starting level, passes the robot in and out of an exit, and returns the
            // resulting level. Bad exits take 3 to 4 and keep 4 at 4; good exits take 1 to 0 and
            // keep 0 at 0.
            System.Func<Scene_Loader, int, int> leave = (exit, level) =>
            {
                Data.FlegmaWorldLevel = level;
                play.Host.Enter(Play.Robot, exit.gameObject);
                play.Host.Exit(Play.Robot, exit.gameObject);
                return Data.FlegmaWorldLevel;
            };

            Assert.Equal(4, leave(bad, 3));
            Assert.Equal(4, leave(bad, 4));
            Assert.Equal(0, leave(good, 1));
            Assert.Equal(0, leave(good, 0));
        }
    }

    [Fact]
    public void ProgressShowsTheTVGuysAndAContaminatedRobotConnectsATV()
    {
        using (Play play = new Play())
        {
            play.NewGame();
            TV_MainManager manager = null;
            GameObject recorder = null, screen = null;
            play.Host.Build(() =>
            {
                manager = Scenes.Make("TV Manager").AddComponent<TV_MainManager>();
                manager.TV_Objects_Holder = Scenes.Make("TV Guys");
                manager.TvGuys = new[] { Scenes.Make("Guy A", manager.TV_Objects_Holder.transform), Scenes.Make("Guy B", manager.TV_Objects_Holder.transform) };
                recorder = Scenes.Make("Recorder");
                recorder.AddComponent<BoxCollider>().isTrigger = true;
                recorder.AddComponent<ProgressRecorder>();
                screen = Scenes.Make("Screen");
                screen.AddComponent<BoxCollider>().isTrigger = true;
                screen.AddComponent<TV_Manager>().TVConnected = manager.TvGuys[1];
            });
            play.Host.Frame();
            // The TV guys holder stays hidden until the recorder is entered, which also sets
            // GameProgress[0] to 1.
            Assert.False(manager.TV_Objects_Holder.activeSelf);

            play.Host.Enter(Play.Robot, recorder);
            Assert.Equal(1, Data.GameProgress[0]);
            Assert.True(manager.TV_Objects_Holder.activeSelf);

            // The screen connects TvGuys[1] only for a contaminated robot: at flegm 2 nothing
            // happens, while at 9.5 that guy turns active and TvGuys[0] turns off.
            manager.TvGuys[1].SetActive(false);
            Data.Robot_Flegm = 2f;
            play.Host.Enter(Play.Robot, screen);
            Assert.False(manager.TvGuys[1].activeSelf);
            Data.Robot_Flegm = 9.5f;
            play.Host.Enter(Play.Robot, screen);
            Assert.False(manager.TvGuys[0].activeSelf);
            Assert.True(manager.TvGuys[1].activeSelf);
        }
    }

    [Fact]
    public void TheTVCreatureChasesPatrolsIdlesAndAttacks()
    {
        using (Play play = new Play())
        {
            play.NewGame();
            TV_Creature creature = null;
            play.Host.Build(() =>
            {
                GameObject body = Scenes.Make("TV Creature");
                body.transform.position = new Vector3(0f, 1f, 20f);
                body.AddComponent<SphereCollider>().isTrigger = true;
                body.AddComponent<Animator>();
                body.AddComponent<NavMeshAgent>().stoppingDistance = 0.5f;
                Scenes.Make("Creature Camera", body.transform).AddComponent<CinemachineVirtualCamera>();
                creature = body.AddComponent<TV_Creature>();
                creature.MainPath = Scenes.Make("Creature Path").transform;
                Scenes.Make("Corner", creature.MainPath).transform.position = new Vector3(5f, 1f, 20f);
                creature.LocationLoader = play.Scenes.LabyrinthLoaderPrefab;
            });
            // With no Frame call, after 0.6 the creature is chasing at speed 7.5 toward the robot.
            NavMeshAgent agent = creature.GetComponent<NavMeshAgent>();
            play.Host.Run(0.6f);
            Assert.Equal(7.5f, agent.speed);
            Assert.Equal(Play.Robot.transform.position, agent.destination);

            // Patrol heads for the single corner, 5 units away. Reaching it switches to Idle
            // within 3, with the agent stopped and a Stay trigger. With the corner moved to z 30,
            // a new patrol is still in Patrol after 0.1.
            creature.CurrentState = CREATURE_STATE.Patrol;
            Assert.Equal(new Vector3(5f, 1f, 20f), agent.destination);
            Assert.True(play.Host.RunUntil(() => creature.CurrentState == CREATURE_STATE.Idle, 3f));
            Assert.True(agent.isStopped);
            Assert.Contains("Stay", creature.GetComponent<Animator>().triggers);
            creature.MainPath.GetChild(0).position = new Vector3(5f, 1f, 30f);
            creature.CurrentState = CREATURE_STATE.Patrol;
            play.Host.Run(0.1f);
            Assert.Equal(CREATURE_STATE.Patrol, creature.CurrentState);

            // Touching the creature switches it to Attack and raises its camera to priority 15;
            // 2.05 later a Labyrinth Loader clone exists.
            play.Host.Enter(Play.Robot, creature.gameObject);
            Assert.Equal(CREATURE_STATE.Attack, creature.CurrentState);
            Assert.Equal(15, creature.GetComponentInChildren<CinemachineVirtualCamera>().m_Priority);
            play.Host.Run(2.05f);
            Assert.True(GameObject.Find("Labyrinth Loader(Clone)") != null);
        }
    }
}
