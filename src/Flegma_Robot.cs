/*
 * Patrolling enemy built on AI. Once a second it may lock onto a nearby player, with a chance that
 * grows with Robot_Flegm and falls while the player is in stealth. Touching the player starts a
 * death sequence: ShowDeath runs 0.9 seconds later, spawns a blast and grows one random FlegmBall,
 * and it hands over to the base death and the ragdoll only when its counter runs out. Update
 * replaces the base loop so the robot sleeps on arrival and recomputes its next action. Animating
 * keeps the walk animation and the running sound in step with the agent's speed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Flegma_Robot : AI
{
    Animator ThisAnim;
    public GameObject Particle_Death_Blast;
    [Header("Визуальное")]
    public Transform[] FlegmBalls;
    [Header("Звуки")]
    public AudioSource HeadTrembling;
    public AudioSource Running;
    private Transform Player;
    public float FollowRadius;
    /// <summary>
    /// Each Death call schedules exactly one ShowDeath, so three Death calls are needed before the
    /// counter hits 0 and the ragdoll starts.
    /// </summary>
    int ExplosionsAmount = 3;
    public override void SetAwareEnemy(GameObject FollowObj)
    {
        base.SetAwareEnemy(FollowObj);
        ThisAnim.SetTrigger("Aware");
        HeadTrembling.volume = 1;
        HeadTrembSpeed();
    }
    void Start()
    {
        GoToNextPoint();
        ThisAnim = GetComponentInChildren<Animator>();
        Player = GameObject.FindGameObjectWithTag("Player").transform;
        StartCoroutine(SmellForPlayer());
        HeadTrembSpeedSlow();
    }

    public void HeadTrembSpeed()
    {
        ThisAnim.SetFloat("TrembleSpeed", Random.Range(1f, 2f));
    }
    public void HeadTrembSpeedSlow()
    {
        ThisAnim.SetFloat("TrembleSpeed", Random.Range(0.1f, 0.4f));
    }

    IEnumerator SmellForPlayer()
    {
        yield return new WaitForSeconds(1);
        // A Robot_Flegm of 0 turns sensing off entirely, though the check keeps repeating.
        if (GameData_Saver.Instance.LocalProgressData.Robot_Flegm != 0)
        {
          
            if (Vector3.Distance(transform.position, Player.position) < FollowRadius)
            {
                // Integer Random.Range(1, 5) gives 1 to 4, and each stealth level adds 3. With
                // Robot_Flegm 4 and no stealth the robot always follows; at stealth 1 only a roll
                // of 1 gives 4, which still passes.
                int PlayerHeal = Random.Range(1, 5);
                PlayerHeal += Player_Movement.instance.ReturnInStealth() * 3;
                if(PlayerHeal <=GameData_Saver.Instance.LocalProgressData.Robot_Flegm) 
                {
                SetDestinationToPlayer(Player.gameObject);
                }
            }
        }
        // Restarts itself instead of looping, so the one-second check repeats for as long as this
        // component keeps running coroutines.
        StartCoroutine(SmellForPlayer());
    }
    
    public override void Animating()
    {
       if(Agent.velocity.magnitude>0)
        {
            ThisAnim.SetBool("Walk", true);
            if(!Running.isPlaying)
            {
                Running.Play();
            }
        }
       else
        {
            Running.Stop();
            ThisAnim.SetBool("Walk", false);
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            Death();
        }
        else if (other.CompareTag("Enemy"))
        {
            // Bumping another Enemy sends it to a point 2 units behind its current facing, so it
            // backs away.
            Agent.SetDestination(transform.position-transform.forward*2);
        }
    }
    public override void Death()
    {
        ThisAnim.SetTrigger("Death");
        GetComponent<AudioSource>().Play();
        Invoke("ShowDeath", 0.9f);
    }
    public void ShowDeath()
    {
        Instantiate(Particle_Death_Blast, transform.position, Quaternion.identity);
        ExplosionsAmount--;
        // Each call grows one randomly chosen ball by 0.3 on every axis, and the same ball can be
        // picked more than once.
        FlegmBalls[Random.Range(0,FlegmBalls.Length)].localScale += new Vector3(0.3f, 0.3f, 0.3f);
        if (ExplosionsAmount==0)
        {
            HeadTrembling.Stop();
            base.Death();
            GetComponent<Ragdoll_Controller>().GoRagdoll();
        }
    }
    protected new void Update()
    {
        
        // Hides the base Update; reaching the destination, once its path is ready, puts the robot
        // to SLEEP and lets CalculateAction pick the next step.
        if(Agent.enabled && !Agent.pathPending && Agent.remainingDistance <=Agent.stoppingDistance)
        {

            Current_State = AI_State.SLEEP;
            CalculateAction();

        }
        Animating();
    }

    public override void CalmDown()
    {
        HeadTrembling.volume = 0.1f;
        HeadTrembSpeedSlow();
        base.CalmDown();
    }
    private  void OnDrawGizmosSelected()
    {
        base.OnDrawGizmosSelected();
        Gizmos.color = Color.blue;
        Gizmos.DrawWireSphere(transform.position, FollowRadius);
    }
}
