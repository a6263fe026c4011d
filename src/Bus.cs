/*
 * Raises the object toward a top point each time it is enabled. Enabling first starts its
 * particles and sets the animator's Activated flag. A coroutine then waits 1.5 seconds and climbs
 * in small steps.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Bus : MonoBehaviour
{
    private Animator ThisAnim;

    [Header("Bus")]
    public Transform TopPos;
    public Transform BotPos;
    public float Speed;
    


    void Start()
    {
        
    }

    private void OnEnable()
    {
        ThisAnim = GetComponent<Animator>();
        GetComponent<Particles_Director>().ActivateEmission();
        ThisAnim.SetBool("Activated", true);
        StartCoroutine(LiftUp());
    }

    
    IEnumerator LiftUp()
    {
        yield return new WaitForSeconds(1.5f);
        // The loop stops once y reaches TopPos. Each step adds Speed times the frame delta, so the
        // last step can overshoot a little.
        while (transform.position.y < TopPos.position.y)
        {
            yield return new WaitForSeconds(0.01f);
            transform.position += new Vector3(0, Speed, 0) * Time.deltaTime;
        }


    }

    /// <summary>
    /// Mirror of LiftUp: it lowers the object until y is at or below BotPos.
    /// </summary>
    IEnumerator LiftDown()
    {
        while (transform.position.y > BotPos.position.y)
        {
            yield return new WaitForSeconds(0.01f);
            transform.position -= new Vector3(0, Speed, 0) * Time.deltaTime;
        }
    }
}
