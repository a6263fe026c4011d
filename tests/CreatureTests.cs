/*
 * Drives creature AI built from bare GameObjects through a Play session and checks NavMeshAgent
 * destinations, AI states, animator parameters and persisted kill flags. Body assembles the shared
 * rig: an Enemy-tagged root with a rigidbody, a solid capsule, a trigger sphere, an agent and
 * audio, plus a Model child with its own Animator and Rigidbody. RobotAt reads the player robot's
 * current position so that destinations can be compared with it. Contamination is raised by
 * calling Flegma_Controller.AddFlegm or by writing Robot_Flegm into the saved progress data.
 */
using UnityEngine;
using UnityEngine.AI;
using Xunit;

/// <summary>The flegma robots, the spider and the flegma bosses.</summary>
public class CreatureTests
{
    static Vector3 RobotAt { get { return Play.Robot.transform.position; } }

    static GameObject Body(string name, Vector3 position)
    {
        GameObject body = Scenes.Make(name, null, "Enemy");
        body.transform.position = position;
        body.AddComponent<Rigidbody>();
        body.AddComponent<CapsuleCollider>();
        body.AddComponent<SphereCollider>().isTrigger = true;
        body.AddComponent<NavMeshAgent>();
        body.AddComponent<AudioSource>();
        // The Animator sits on the Model child, which is where the tests read it through
        // GetComponentInChildren.
        GameObject model = Scenes.Make("Model", body.transform);
        model.AddComponent<Animator>();
        model.AddComponent<Rigidbody>();
        return body;
    }

    [Fact]
    public void TheFlegmaRobotSmellsAContaminatedRobotAndDiesAfterThreeBlasts()
    {
        using (Play play = new Play())
        {
            play.NewGame();
            Flegma_Robot robot = null;
            play.Host.Build(() =>
            {
                GameObject body = Body("Flegma Robot", new Vector3(0f, 1f, 15f));
                body.AddComponent<Ragdoll_Controller>();
                robot = body.AddComponent<Flegma_Robot>();
                robot.FollowRadius = 30f;
                robot.AwareRadius = 30f;
                robot.AwareTimeCoroutine = 5f;
                GameObject indicator = Scenes.Make("Aware Indicator", body.transform);
                indicator.AddComponent<AudioSource>();
                indicator.AddComponent<Animator>();
                indicator.AddComponent<Aware_Indicator>();
                robot.HeadTrembling = body.AddComponent<AudioSource>();
                robot.Running = body.AddComponent<AudioSource>();
                robot.FlegmBalls = new[] { Scenes.Make("Ball", body.transform).transform };
                robot.Particle_Death_Blast = play.Scenes.DeathParticlePrefab;
            });
            NavMeshAgent agent = robot.GetComponent<NavMeshAgent>();
            // With no flegm on the player, the agent's destination after 1.1 s is not the robot's
            // position. Adding 1 flegm must put the creature in AWARE on the next frame.
            play.Host.Run(1.1f);
            Assert.NotEqual(RobotAt, agent.destination);
            Flegma_Controller.instance.AddFlegm(1f);
            play.Host.Frame();
            Assert.Equal(AI_State.AWARE, robot.Current_State);

            // At 9 flegm, 1.05 s later the agent's destination is exactly the robot's position.
            GameData_Saver.Instance.LocalProgressData.Robot_Flegm = 9f;
            play.Host.Run(1.05f);
            Assert.Equal(RobotAt, agent.destination);

            // Each contact grows the flegm ball by 0.3, giving 1.3, 1.6 and 1.9 checked to 3
            // decimals. Only the third contact disables the capsule collider.
            for (int blast = 1; blast <= 3; blast++)
            {
                play.Host.Enter(Play.Robot, robot.gameObject);
                play.Host.Run(1f);
                play.Host.Exit(Play.Robot, robot.gameObject);
                Assert.Equal(1f + 0.3f * blast, robot.FlegmBalls[0].localScale.x, 3);
                Assert.Equal(blast == 3, !robot.GetComponent<CapsuleCollider>().enabled);
            }
            // After the third blast the agent is stopped and the head-trembling audio is silent.
            Assert.True(agent.isStopped);
            Assert.False(robot.HeadTrembling.isPlaying);

            Flustula_New flustula = null;
            play.Host.Build(() =>
            {
                // Flustula is placed at z 30 with path points A at (0,1,40) and B at (10,1,40).
                // The loop walks the path children in order and gives each point 6 seconds for the
                // creature to come within 1 unit.
                flustula = Body("Flustula", new Vector3(0f, 1f, 30f)).AddComponent<Flustula_New>();
                flustula.GetComponent<NavMeshAgent>().stoppingDistance = 0.5f;
                flustula.Path = Scenes.Make("Flustula Path").transform;
                Scenes.Make("A", flustula.Path).transform.position = new Vector3(0f, 1f, 40f);
                Scenes.Make("B", flustula.Path).transform.position = new Vector3(10f, 1f, 40f);
            });
            foreach (Transform point in flustula.Path)
            {
                Assert.True(play.Host.RunUntil(() => Vector3.Distance(flustula.transform.position, point.position) < 1f, 6f));
            }
        }
    }

    [Fact]
    public void TheFlegmaRobotAIChasesThroughItsSphereAndGoesHome()
    {
        using (Play play = new Play())
        {
            play.NewGame();
            Flegma_Robot_AI robot = null;
            play.Host.Build(() =>
            {
                GameObject body = Body("Flegma Robot AI", new Vector3(0f, 1f, 15f));
                robot = body.AddComponent<Flegma_Robot_AI>();
                robot.DetectionRadius = 8f;
                robot.ChaseRadius = 14f;
                robot.ParticlesBoom = play.Scenes.DeathParticlePrefab;
                robot.Scream = ScriptableObject.CreateInstance<AudioFX>();
                robot.Scream.Audio_clip = new[] { new AudioClip() };
                GameObject sphere = Scenes.Make("Sphere", body.transform);
                sphere.AddComponent<SphereCollider>().isTrigger = true;
                sphere.AddComponent<NewDetectionSphere>();
            });
            play.Host.Run(1.1f);
            SphereCollider sphere = robot.GetComponentInChildren<NewDetectionSphere>().GetComponent<SphereCollider>();
            // At 4 flegm the sphere radius is expected to be 6, below the DetectionRadius of 8.
            GameData_Saver.Instance.LocalProgressData.Robot_Flegm = 4f;
            play.Host.Run(1f);
            Assert.Equal(6f, sphere.radius);

            GameData_Saver.Instance.LocalProgressData.Robot_Flegm = 0f;
            // Seeding Random makes any random choice made on entry repeat from run to run.
            Random.InitState(1);
            play.Host.Enter(Play.Robot, sphere.gameObject);
            // On entry with no flegm, the sphere widens to the ChaseRadius of 14 and Aware fires.
            // 1.5 s later the creature is walking toward the robot.
            Assert.Equal(14f, sphere.radius);
            Assert.Contains("Aware", robot.GetComponentInChildren<Animator>().triggers);
            play.Host.Run(1.5f);
            Assert.True(robot.GetComponentInChildren<Animator>().GetBool("Walk"));
            Assert.Equal(RobotAt, robot.GetComponent<NavMeshAgent>().destination);

            play.Host.Exit(Play.Robot, sphere.gameObject);
            // On exit the agent heads back to its start at (0,1,15), stops walking, and the sphere
            // returns to 8.
            Assert.Equal(new Vector3(0f, 1f, 15f), robot.GetComponent<NavMeshAgent>().destination);
            Assert.False(robot.GetComponentInChildren<Animator>().GetBool("Walk"));
            Assert.Equal(8f, sphere.radius);
        }
    }

    [Fact]
    public void TheSpiderCirclesAttacksAndRetreatsWhenCharged()
    {
        using (Play play = new Play())
        {
            play.NewGame();
            Spider spider = null;
            play.Host.Build(() =>
            {
                GameObject body = Scenes.Make("Spider");
                body.transform.position = new Vector3(0f, 1f, 20f);
                body.AddComponent<BoxCollider>().isTrigger = true;
                body.AddComponent<NavMeshAgent>();
                body.AddComponent<Animator>();
                for (int i = 0; i < 3; i++)
                {
                    body.AddComponent<AudioSource>();
                }
                GameObject sphere = Scenes.Make("Spider Sphere", body.transform);
                spider = body.AddComponent<Spider>();
                spider.DetectionCollider = sphere.AddComponent<SphereCollider>();
                sphere.AddComponent<SpiderDetectionSphere>();
            });
            play.Host.Frame();

            // Entering the detection sphere switches the spider to Chase. Within 20 s it must
            // reach its attack phase, with the agent speed at 25.
            play.Host.Enter(Play.Robot, spider.DetectionCollider.gameObject);
            Assert.Equal(AIState.Chase, spider.CurrentState);
            Assert.True(play.Host.RunUntil(() => spider.InAttackPhase, 20f));
            Assert.Equal(25f, spider.GetComponent<NavMeshAgent>().speed);

            // Charging ends the attack, sets Dmg, sends the spider back to its start at (0,1,20)
            // and disables detection. After 2.1 s it is Calm and detection is on again.
            play.Charge(spider.gameObject);
            Assert.False(spider.InAttackPhase);
            Assert.Contains("Dmg", spider.GetComponent<Animator>().triggers);
            Assert.Equal(new Vector3(0f, 1f, 20f), spider.GetComponent<NavMeshAgent>().destination);
            Assert.False(spider.DetectionCollider.enabled);
            play.Host.Run(2.1f);
            Assert.Equal(AIState.Calm, spider.CurrentState);
            Assert.True(spider.DetectionCollider.enabled);
        }
    }

    [Fact]
    public void TheBossDiesOnTheSecondAntiFlegmHitFlegmastulaOnTheFirstAndBothStayDead()
    {
        using (Play play = new Play())
        {
            play.NewGame();
            BigFlegmaBoss boss = null;
            Flegmastula flegmastula = null;
            GameObject blast = null;
            // The setup is kept as a delegate so that the same scene can be built again after
            // saving, to check that dead creatures come back inactive.
            System.Action build = () =>
            {
                boss = Scenes.Make("Boss").AddComponent<BigFlegmaBoss>();
                boss.gameObject.AddComponent<BoxCollider>();
                boss.gameObject.AddComponent<Animator>();
                boss.gameObject.AddComponent<UnlockAchievement>().CurrentAchievment = Achievement.ACH_MONSTER;
                boss.CreatureID = "Boss1";
                flegmastula = Scenes.Make("Flegmastula").AddComponent<Flegmastula>();
                flegmastula.gameObject.AddComponent<BoxCollider>();
                flegmastula.ID_ForCreature = "Flegmastula1";
                flegmastula.DamageZones = new[] { Scenes.Make("Damage Zone").AddComponent<BoxCollider>() };
                flegmastula.TentaclesAnimator = new[] { Scenes.Make("Tentacle").AddComponent<Animator>() };
                flegmastula.AllParticles = new[] { Scenes.Make("Spores").AddComponent<ParticleSystem>() };
            };
            // Flegmastula1 starts at 0, so the Flegmastula begins alive.
            PlayerPrefs.SetInt("Flegmastula1", 0);
            play.Host.Build(() =>
            {
                build();
                // The blast object carries the AntiFlegma tag and a collider, which is what the
                // creatures react to.
                blast = Scenes.Make("Blast", null, "AntiFlegma");
                blast.AddComponent<SphereCollider>();
            });
            play.Host.Frame();

            // The first hit leaves BaseMonster at 0. The second hit counts the monster and sets
            // Dead. The Flegmastula dies on its first hit: its damage zones close, its tentacles
            // get Death and its spores stop.
            play.Host.Enter(blast, boss.gameObject);
            Assert.Equal(0, Achievments.instance.BaseMonster);
            play.Host.Enter(blast, boss.gameObject);
            Assert.Equal(1, Achievments.instance.BaseMonster);
            Assert.Contains("Dead", boss.GetComponent<Animator>().triggers);
            play.Host.Enter(blast, flegmastula.gameObject);
            Assert.False(flegmastula.DamageZones[0].gameObject.activeSelf);
            Assert.Contains("Death", flegmastula.TentaclesAnimator[0].triggers);
            Assert.False(flegmastula.AllParticles[0].emission.enabled);

            // After saving and rebuilding, both creatures start inactive. A further save keeps
            // both PlayerPrefs keys at 1.
            Data_PersistenceChecker.instance.SaveData();
            play.Host.Build(build);
            play.Host.Frame();
            Assert.False(boss.gameObject.activeSelf);
            Assert.False(flegmastula.gameObject.activeSelf);
            Data_PersistenceChecker.instance.SaveData();
            Assert.Equal(1, PlayerPrefs.GetInt("Boss1"));
            Assert.Equal(1, PlayerPrefs.GetInt("Flegmastula1"));
        }
    }
}
