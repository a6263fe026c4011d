using UnityEngine;
using UnityEngine.AI;
using Xunit;

/// <summary>Job 14: enemies.</summary>
public class EnemyTests
{
    static AI Enemy(Vector3 position, float awareRadius)
    {
        GameObject enemy = Scenes.Make("Enemy", null, "Enemy");
        enemy.transform.position = position;
        enemy.AddComponent<NavMeshAgent>();
        GameObject sphere = Scenes.Make("Detection", enemy.transform);
        sphere.AddComponent<SphereCollider>().isTrigger = true;
        sphere.AddComponent<DetectionSphere>();
        GameObject indicator = Scenes.Make("Aware Indicator", enemy.transform);
        indicator.AddComponent<Animator>();
        indicator.AddComponent<AudioSource>();
        indicator.AddComponent<Aware_Indicator>();
        AI ai = enemy.AddComponent<AI>();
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
            play.Host.Build(() =>
            {
                near = Enemy(new Vector3(5f, 0f, 0f), 10f);
                far = Enemy(new Vector3(50f, 0f, 0f), 10f);
            });
            play.Host.Frame();

            Flegma_Controller.instance.AddFlegm(1f);

            Assert.Equal(AI_State.AWARE, near.Current_State);
            Assert.Contains("Aware", near.GetComponentInChildren<Aware_Indicator>().GetComponent<Animator>().triggers);
            Assert.Equal(AI_State.SLEEP, far.Current_State);
        }
    }
}
