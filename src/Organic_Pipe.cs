/*
 * Adds a steam burst to each cycle of the Animator_Director loop. Emission starts off, and each
 * PerformFX turns it on for one second and plays AudioSteamFX on this object's AudioSource.
 */
using UnityEngine;

public class Organic_Pipe : Animator_Director
{
    private ParticleSystem Particle;
    private ParticleSystem.EmissionModule PEmiss;

    public AudioFX AudioSteamFX;

    // Use this for initialization
    protected void Start()
    {
        base.Start();
        Particle = GetComponentInChildren<ParticleSystem>();

        // EmissionModule is a handle onto the particle system, so setting enabled on this copy
        // changes the system itself.
        PEmiss = Particle.emission;
        PEmiss.enabled = false;

    }

    public override void PerformFX()
    {
        PEmiss.enabled = true;
        Invoke("StopParticle", 1f);

        AudioSteamFX.Play(GetComponent<AudioSource>());
    }

    void StopParticle()
    {
        PEmiss.enabled = false;
    }
}
