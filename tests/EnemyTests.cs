/*
 * Xunit tests that drive enemy AI inside a Play session. Each test starts a new game, builds
 * enemies inside a Host.Build callback, calls Frame, then moves time forward with Run or RunUntil.
 * Its checks cover AI_State, awareness, detection-sphere radius, NavMeshAgent destination and
 * Animator flags. The Enemy helpers assemble every enemy from the same layout: a NavMeshAgent, a
 * trigger child carrying DetectionSphere, an indicator child carrying Aware_Indicator, and an
 * Animator, with the AI component added last. State changes are driven either by setting
 * Current_State directly or by entering objects into the detection child with Host.Enter.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using Xunit;

/// <summary>Enemies.</summary>
public class EnemyTests
{
    /// <summary>
    /// Shorthand for the generic builder with the base AI type.
    /// </summary>
    static AI Enemy(Vector3 position, float awareRadius)
    {
        return Enemy<AI>(position, awareRadius);
    }

    /// <summary>
    /// The agent, detection child and indicator child are all added before T, so they already exist
    /// when the AI component is attached. AwareDRadius is twice awareRadius; an input of 10 gives
    /// 20, the sight radius the patrol test expects while AWARE. PatrolRadius equals awareRadius,
    /// 10, the radius it expects back in PATROL. AwareTimeCoroutine 5 is the span that test waits
    /// out with Run(5.1f).
    /// </summary>
    static T Enemy<T>(Vector3 position, float awareRadius) where T : AI
    {
        GameObject enemy = Scenes.Make("Enemy", null, "Enemy");
        enemy.transform.position = position;
        enemy.AddComponent<NavMeshAgent>();
        GameObject sphere = Scenes.Make("Detection", enemy.transform);
        // Trigger collider on the detection child; the tests feed entries into this object with
        // Host.Enter.
        sphere.AddComponent<SphereCollider>().isTrigger = true;
        sphere.AddComponent<DetectionSphere>();
        GameObject indicator = Scenes.Make("Aware Indicator", enemy.transform);
        indicator.AddComponent<Animator>();
        indicator.AddComponent<AudioSource>();
        indicator.AddComponent<Aware_Indicator>();
        enemy.AddComponent<Animator>();
        T ai = enemy.AddComponent<T>();
        ai.AwareRadius = awareRadius;
        ai.AwareDRadius = awareRadius * 2f;
        ai.PatrolRadius = awareRadius;
        ai.AwareTimeCoroutine = 5f;
        return ai;
    }

    [Fact]
    public void FlegmOnTheRobotAlertsTheEnemiesWithinTheirAwareRadius()
    {
        using (Play play = new Play())
        {
            play.NewGame();
            AI near = null, far = null;
            // Both enemies get aware radius 10, with near at distance 5 from the origin and far at
            // 50; the assertions expect only near to react.
            play.Host.Build(() =>
            {
                near = Enemy(new Vector3(5f, 0f, 0f), 10f);
                far = Enemy(new Vector3(50f, 0f, 0f), 10f);
            });
            play.Host.Frame();

            // No frame passes between this call and the assertions, so the alert has to take
            // effect within AddFlegm itself.
            Flegma_Controller.instance.AddFlegm(1f);

            Assert.Equal(AI_State.AWARE, near.Current_State);
            // The indicator's own Animator, not the enemy's, must have received the "Aware"
            // trigger.
            Assert.Contains("Aware", near.GetComponentInChildren<Aware_Indicator>().GetComponent<Animator>().triggers);
            Assert.Equal(AI_State.SLEEP, far.Current_State);
        }
    }

    /// <summary>
    /// Builds a parent whose children are the waypoints, in creation order; the patrol test expects
    /// them to be visited in that order.
    /// </summary>
    static Transform Path(params Vector3[] points)
    {
        Transform path = Scenes.Make("Path").transform;
        foreach (Vector3 point in points)
        {
            Scenes.Make("Point", path).transform.position = point;
        }
        return path;
    }

    [Fact]
    public void AnEnemyPatrolsInALoopWakesChasesAndFallsBackToSleep()
    {
        using (Play play = new Play())
        {
            play.NewGame();
            AI ai = null;
            play.Host.Build(() =>
            {
                ai = Enemy(new Vector3(0f, 0f, 30f), 10f);
                // The enemy starts at (0, 0, 30), so the legs measure 10, 10 and 10, and the wrap
                // back to the first point measures about 14.1.
                ai.PathContainer = Path(new Vector3(0f, 0f, 40f), new Vector3(10f, 0f, 40f), new Vector3(10f, 0f, 30f));
                ai.PauseTime = 3.2f;
                ai.MaxAwareness = 2f;
                ai.GetComponent<NavMeshAgent>().speed = 20f;
                ai.GetComponent<NavMeshAgent>().stoppingDistance = 0.5f;
            });
            play.Host.Frame();
            NavMeshAgent agent = ai.GetComponent<NavMeshAgent>();
            SphereCollider sight = ai.GetComponentInChildren<DetectionSphere>().GetComponent<SphereCollider>();
            // Before any state change, the sight radius equals AwareRadius, 10.
            Assert.Equal(10f, sight.radius);

            ai.Current_State = AI_State.PATROL;
            List<Vector3> visited = new List<Vector3>();
            play.Host.RunUntil(() =>
            {
                // A destination counts as visited once the enemy is within 1 unit of it. The
                // LastOrDefault check stops the same point being recorded twice in a row; on the
                // empty list it yields Vector3.zero, which is not a path point.
                if (Vector3.Distance(ai.transform.position, agent.destination) < 1f && agent.destination != visited.LastOrDefault())
                {
                    visited.Add(agent.destination);
                }
                // Four visits cover the three points plus the wrap back to the first, which shows
                // the route loops.
                return visited.Count == 4;
            }, 20f);
            Assert.Equal(new[] { new Vector3(0f, 0f, 40f), new Vector3(10f, 0f, 40f), new Vector3(10f, 0f, 30f), new Vector3(0f, 0f, 40f) }, visited);

            GameObject sphere = sight.gameObject;
            // The first sound wave raises awareness to 1; with MaxAwareness 2, the second turns
            // the enemy to CHASE.
            play.Host.Enter(Object.Instantiate(play.Scenes.SoundWavePrefab), sphere);
            Assert.Equal(1f, ai.Awareness);
            play.Host.Enter(Object.Instantiate(play.Scenes.SoundWavePrefab), sphere);
            Assert.Equal(AI_State.CHASE, ai.Current_State);
            play.Host.Frame();
            // One frame after CHASE begins, the destination is the robot's position.
            Assert.Equal(Play.Robot.transform.position, agent.destination);

            // Forced back to SLEEP, the enemy turns AWARE when the robot enters sight, and the
            // sphere grows to AwareDRadius, 20. After 5.1, just past AwareTimeCoroutine 5, it is
            // back in PATROL with radius 10.
            ai.Current_State = AI_State.SLEEP;
            play.Host.Enter(Play.Robot, sphere);
            Assert.Equal(AI_State.AWARE, ai.Current_State);
            Assert.Equal(20f, sight.radius);
            play.Host.Run(5.1f);
            Assert.Equal(AI_State.PATROL, ai.Current_State);
            Assert.Equal(10f, sight.radius);
            // A second entry while patrolling goes straight to CHASE. Within 8 the enemy must be
            // asleep again with awareness reset to 0.
            play.Host.Enter(Play.Robot, sphere);
            Assert.Equal(AI_State.CHASE, ai.Current_State);
            Assert.True(play.Host.RunUntil(() => ai.Current_State == AI_State.SLEEP, 8f));
            Assert.Equal(0f, ai.Awareness);

            // Patrolling is called twice in a row with awareness at 1; the agent must then reach a
            // stopped state within 3.
            ai.Awareness = 1f;
            ai.Patrolling();
            ai.Patrolling();
            Assert.True(play.Host.RunUntil(() => agent.isStopped, 3f));
            // From SLEEP, entering sight and waiting 3.3, longer than PauseTime 3.2, leaves the
            // agent stopped and the enemy AWARE. Leaving the sphere returns it to SLEEP at once.
            ai.Current_State = AI_State.SLEEP;
            play.Host.Enter(Play.Robot, sphere);
            play.Host.Run(3.3f);
            Assert.True(agent.isStopped);
            Assert.Equal(AI_State.AWARE, ai.Current_State);
            play.Host.Exit(Play.Robot, sphere);
            Assert.Equal(AI_State.SLEEP, ai.Current_State);

            AI blind = null;
            // This AI has only a NavMeshAgent, with no detection child, indicator or Animator; the
            // two calls below pass as long as they throw nothing.
            play.Host.Build(() => blind = Scenes.Make("Blind").AddComponent<NavMeshAgent>().gameObject.AddComponent<AI>());
            play.Host.Frame();
            blind.Patrolling();
            blind.Current_State = AI_State.CHASE;
        }
    }

    [Fact]
    public void WitchMonsterAndBeetleAddTheirOwnMoves()
    {
        using (Play play = new Play())
        {
            play.NewGame();
            Witch witch = null;
            Monster monster = null;
            Beetle beetle = null;
            play.Host.Build(() =>
            {
                witch = Enemy<Witch>(new Vector3(0f, 0f, 30f), 5f);
                witch.AwareTimeCoroutine = 5f;
                monster = Enemy<Monster>(new Vector3(10f, 0f, 30f), 5f);
                monster.PathContainer = Path(new Vector3(10f, 0f, 40f));
                beetle = Enemy<Beetle>(new Vector3(20f, 0f, 30f), 5f);
                beetle.PathContainer = Path(new Vector3(20f, 0f, 40f));
                beetle.PauseTime = 4f;
            });
            play.Host.Frame();
            Animator witchAnim = witch.GetComponent<Animator>();

            // Witch maps states onto Animator bools: Awared while AWARE, Awared cleared and the
            // agent stopped in SLEEP, Walk when patrolling, and StartKill in CHASE. AddAwareness
            // fires an AgressiveAwared trigger.
            witch.Current_State = AI_State.AWARE;
            Assert.True(witchAnim.GetBool("Awared"));
            witch.Current_State = AI_State.SLEEP;
            Assert.False(witchAnim.GetBool("Awared"));
            Assert.True(witch.GetComponent<NavMeshAgent>().isStopped);
            witch.Patrolling();
            Assert.True(witchAnim.GetBool("Walk"));
            witch.AddAwareness();
            Assert.Contains("AgressiveAwared", witchAnim.triggers);
            witch.Current_State = AI_State.CHASE;
            Assert.True(witchAnim.GetBool("StartKill"));

            // Monster sets its Run bool on entering PATROL.
            monster.Current_State = AI_State.PATROL;
            Assert.True(monster.GetComponent<Animator>().GetBool("Run"));

            // After one frame the beetle is already in PATROL without being told, heading for its
            // single path point, and it must stop exactly on that point within 5.
            Assert.Equal(AI_State.PATROL, beetle.Current_State);
            Assert.Equal(new Vector3(20f, 0f, 40f), beetle.GetComponent<NavMeshAgent>().destination);
            Assert.False(beetle.GetComponent<NavMeshAgent>().isStopped);
            Assert.True(play.Host.RunUntil(() => beetle.GetComponent<NavMeshAgent>().isStopped, 5f));
            Assert.Equal(new Vector3(20f, 0f, 40f), beetle.transform.position);
        }
    }
}
