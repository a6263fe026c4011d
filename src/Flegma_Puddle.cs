/*
 * Calls AddFlegm on the player's Flegma_Controller while the player stands in this trigger, once
 * at once and then every Period seconds, and reports beetles that enter it to Enemies_Director as
 * aware. StandingOnPuddle links the trigger callbacks to the coroutine: the stay callback starts
 * the coroutine once, and the exit callback stops it and clears the flag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Flegma_Puddle : MonoBehaviour
{
    bool StandingOnPuddle;
    Flegma_Controller FlegmCore;

    Coroutine Cora;

    public float Period;
    
    void Start()
    {
        // A Period that is unset or zero falls back to 1.5 seconds between doses.
        if(Period == 0)
        {
            Period = 1.5f;
        }
    }

    private void OnTriggerStay(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            // OnTriggerStay runs on every physics step, so the flag lets only the first one start
            // the coroutine for each stay.
            if (!StandingOnPuddle)
            {
                StandingOnPuddle = true;
                if(FlegmCore == null)
                {
                    // The controller is looked up once, from the first player that stays, and then
                    // reused.
                    FlegmCore = other.GetComponentInChildren<Flegma_Controller>();
                }
                Cora = StartCoroutine(StartAddFlegma());
            }
        }
    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Beetle"))
        {
            Enemies_Director.Instance.SetAwareCreatures(other.gameObject);
        }
    }

    IEnumerator StartAddFlegma()
    {
        while (StandingOnPuddle)
        {
            FlegmCore.AddFlegm();
            yield return new WaitForSeconds(Period);
        }

    }

    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            if (StandingOnPuddle)
            {
                StopCoroutine(Cora);
                StandingOnPuddle = false;
            }
        }
    }

}
