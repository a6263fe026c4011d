/*
 * Diactivator waits Time seconds after Start and then calls the subclass's DiactivateNow.
 * Particle_Diactivator turns off the ParticleSystem's emission at that point and deactivates the
 * whole object five seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public abstract class Diactivator : MonoBehaviour
{
    public float Time;
    protected void Start()
    {
        StartCoroutine(Diactivate());
    }

    IEnumerator Diactivate()
    {
        yield return new WaitForSeconds(Time);
        DiactivateNow();
    }
    public abstract void DiactivateNow();
}

public class Particle_Diactivator : Diactivator
{
    ParticleSystem.EmissionModule Emiss;

    /// <summary>
    /// This hides the base Start but calls it first, so the timer still starts.
    /// </summary>
    protected void Start()
    {
        base.Start();
        Emiss = GetComponent<ParticleSystem>().emission;        
    }
    public override void DiactivateNow()
    {
        Emiss.enabled = false;
        Invoke("DiActive", 5);
    }

    void DiActive()
    {
        gameObject.SetActive(false);
    }
}
