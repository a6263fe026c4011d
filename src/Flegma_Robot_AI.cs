/*
 * Chasing enemy driven from outside by its child NewDetectionSphere. Chase screams, waits 1.2
 * seconds, spawns a burst and then re-targets the player every 0.2 seconds while ChaseBool holds.
 * StopChase clears the flag, stops the coroutine, sends the agent back to the position recorded in
 * Awake and tells the sphere to calm down.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class Flegma_Robot_AI : MonoBehaviour
{
    Animator ThisAnim;
    public float DetectionRadius;
    public float ChaseRadius;
    NavMeshAgent Agent;
    NewDetectionSphere Sphere;
    bool ChaseBool;
    Coroutine Cora;
    public GameObject ParticlesBoom;
    [Header("Звук")]
    public AudioFX Scream;
    Vector3 DefaultPos;
    void Awake()
    {
        Agent = GetComponent<NavMeshAgent>();
        ThisAnim = GetComponentInChildren<Animator>();
        Sphere = GetComponentInChildren<NewDetectionSphere>();
        // Recorded once, at load, as the fixed return point for ReturnToDefaultPos.
        DefaultPos = transform.position;
    }
    private void OnDrawGizmos()
    {
       
       
    }

    public void Chase()
    {
        ThisAnim.SetTrigger("Aware");
        Scream.Play(GetComponent<AudioSource>());
        Agent.isStopped = false;
         Cora = StartCoroutine(StartChase());

    }
    public void ReturnToDefaultPos()
    {
        Agent.SetDestination(DefaultPos);
        ThisAnim.SetBool("Walk", true);
    }
    IEnumerator StartChase()
    {
        
        yield return new WaitForSeconds(1.2f);
        Instantiate(ParticlesBoom, transform.position, Quaternion.identity);
        ThisAnim.SetBool("Walk", true);
        ChaseBool = true;
        while(ChaseBool)
        {
            yield return new WaitForSeconds(0.2f);  
            Agent.SetDestination(Player_Movement.instance.transform.position);
        }
        ThisAnim.SetBool("Walk", false);
    }


    public void StopChase()
    {
        ReturnToDefaultPos();
        ChaseBool = false;
        if(Cora!=null)
        {
            // StopCoroutine ends the loop at once, so the Walk reset after the loop never runs on
            // this path; the next line sets it instead.
            StopCoroutine(Cora);
        }
        ThisAnim.SetBool("Walk", false);
        Sphere.CalmDown();
    }
    

}
