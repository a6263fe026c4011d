/*
 * Runs a one-second electric discharge. Start caches the sphere collider and the emission modules
 * of the child particle systems, then switches them off. LaunchElectricity switches them on,
 * shocks the parent player, plays the sound and schedules StopElectricity. StopElectricity clears
 * the glitch and resets the Launched guard.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;

public class Electricity_Charger : MonoBehaviour
{
    ParticleSystem[] ParticleSys;
    ParticleSystem.EmissionModule[] Particles;
    SphereCollider ElectricityRadius;
    bool Launched;
    Light ChildLight;
    // Start is called before the first frame update
    void Start()
    {
        ElectricityRadius = GetComponent<SphereCollider>();
        ParticleSys = GetComponentsInChildren<ParticleSystem>();
        // An emission module is a handle to its particle system, so setting enabled on these
        // cached copies changes the live systems.
        Particles = new ParticleSystem.EmissionModule[ParticleSys.Length];
        for (int i = 0; i < ParticleSys.Length; i++)
        {
            Particles[i] = ParticleSys[i].emission;
        }
        ChildLight = GetComponentInChildren<Light>();
        StopElectricity();
    }
   public void LaunchElectricity()
    {
        if (!Launched)
        {
            Launched = true;
          
            ElectricityRadius.enabled = true;
            for (int i = 0;  i < Particles.Length; i++)
            {
                Particles[i].enabled = true;
            }
            GetComponentInParent<Player_Movement>().ElectroShock();
            if (SceneManager.GetActiveScene().name == "Labirinth")
            { 
                // Invoke finds the method by name, so renaming LumenCallback or StopElectricity
                // silently breaks these calls; the lumen sound plays half a second after the stop.
                Invoke("LumenCallback", 1.5f);

            
            }
            GetComponent<AudioSource>().Play();
            Invoke("StopElectricity", 1f);
        }
    }
    public void LumenCallback()
    {
        GameObject.FindGameObjectWithTag("GameController").GetComponent<LabirinthWorld>().ReferenceToSphere.GetComponent<AudioSource>().Play();

    }
    public void StopElectricity()
    {
        Camera_Follow.NoGlitch();
        ElectricityRadius.enabled = false;
        for (int i = 0; i < Particles.Length; i++)
        {
            Particles[i].enabled = false;
        }
        Launched = false;
    }
    // Update is called once per frame
    void Update()
    {
        
    }
  }
