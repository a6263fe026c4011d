/*
 * Collects every ParticleSystem under ParticlesContainer at Start, switches all their emission
 * off, and offers public calls that turn emission on or off for all of them together.
 */
using UnityEngine;
using System.Collections.Generic;

public class Particles_Director : MonoBehaviour
{
    public Transform ParticlesContainer;
    public ParticleSystem[] Particles;

    public ParticleSystem.EmissionModule[] Modules;
    public List<ParticleSystem.EmissionModule> ListParticles = new List<ParticleSystem.EmissionModule>();

    void Start()
    {
        // This includes a system on ParticlesContainer itself, skips inactive children, and is
        // fixed at Start, so systems added later are not affected.
        Particles = ParticlesContainer.GetComponentsInChildren<ParticleSystem>();
        DiactivateEmission();
    }

    public void DiactivateEmission()
    {
        for (int i = 0; i < Particles.Length; i++)
        {
            Particles[i].enableEmission = false;
        }
    }
    public void ActivateEmission()
    {
        for (int i = 0; i < Particles.Length; i++)
        {
            Particles[i].enableEmission = true;
        }
    }

    void Update()
    {

    }
}
