/*
 * AI whose state changes also drive its Animator, so the walk, aware, aggressive and kill flags
 * follow patrol, stop, awareness and chase. Calming down stops the agent and cancels the pending
 * patrol. ChasePause and ResumeChase halt and restart the agent together with the walk flag.
 */
using UnityEngine;

public class Witch : AI
{
    private Animator ThisAnim;
    public override void CalmDown()
    {
        Stopped();
        StopAware();
        base.CalmDown();
        
    }

    private new void Awake()
    {
        base.Awake();
        ThisAnim = GetComponent<Animator>();
    }

    public override void AddAwareness()
    {
        if(Current_State == AI_State.PATROL)
        {
            base.AddAwareness();

            // Layer 1 is checked so that the aggressive trigger is not set again while that state
            // is already playing.
            if (!ThisAnim.GetCurrentAnimatorStateInfo(1).IsName("WitchAwareAgressive"))
            {
                ThisAnim.SetTrigger("AgressiveAwared");
            }
        }
    }

    public override void Patrolling()
    {
        // Fetches the Animator if Awake has not set it yet.
        if(ThisAnim == null)
        {
            ThisAnim = GetComponent<Animator>();
        }
        ThisAnim.SetBool("Walk", true);
        base.Patrolling();
    }
    public void ChasePause()
    {
        ThisAnim.SetBool("Walk", false);
        Agent.isStopped = true;
    }

    public void ResumeChase()
    {
        ThisAnim.SetBool("Walk", true);
        Agent.isStopped = false;
    }
    public override void ContinuePatrol()
    {
        base.ContinuePatrol();
        ThisAnim.SetBool("Walk", true);
    }

    public override void Chasing()
    {
        base.Chasing();
        ThisAnim.SetBool("StartKill", true);
    }

    public override void Stopped()
    {
        base.Stopped();
        ThisAnim.SetBool("Walk", false);
    }

    public override void AwareCreature()
    {
        base.AwareCreature();
        ThisAnim.SetBool("Awared", true);
    }

    public override void StopAware()
    {
        base.StopAware();
        ThisAnim.SetBool("Awared", false);

    }
}
