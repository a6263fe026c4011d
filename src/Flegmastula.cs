using UnityEngine;

public class Flegmastula : MonoBehaviour
{
    public string ID_ForCreature;
     bool Dead;
    public ParticleSystem[] AllParticles;
    public BoxCollider[] DamageZones;
    public Animator[] TentaclesAnimator;
    public Animator[] OrganicPipes; 
    private void OnEnable()
    {
        if(PlayerPrefs.HasKey(ID_ForCreature))
        {
            // Deactivates itself when saved as dead, which unsubscribes it again in OnDisable;
            // since this runs in OnEnable, reactivating it repeats the check.
            Data_PersistenceChecker.PrefsSaver += SavePrefs;
            gameObject.SetActive(PlayerPrefs.GetInt(ID_ForCreature)==0);
        }
        else
        {
            Data_PersistenceChecker.PrefsSaver += SavePrefs;
        }
    }
    private void OnDisable()
    {
        Data_PersistenceChecker.PrefsSaver -= SavePrefs;
    }
    public void SavePrefs()
    {
        if(Dead)
        {
            PlayerPrefs.SetInt(ID_ForCreature, 1);
        }
        else
        {
            PlayerPrefs.SetInt(ID_ForCreature, 0);       
        }
    }
    public  void DisableParticles()
    {
        for(int i=0; i<AllParticles.Length;i++)
        {
            // Stops emitting new particles; ones already alive finish their lifetime.
            var emission = AllParticles[i].emission;
            emission.enabled = false;
        }
    }
    public void StopFlegmastula()
    {
        // Marks dead first so the next save stores 1, then switches off hazards and effects.
        Dead = true;
        for (int i = 0; i < DamageZones.Length; i++)
        {
            DamageZones[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < TentaclesAnimator.Length; i++)
        {
            TentaclesAnimator[i].SetTrigger("Death");
        }
        for (int i = 0; i < OrganicPipes.Length; i++)
        {
            OrganicPipes[i].enabled=false;
        }
        DisableParticles();
    }
    private void OnTriggerEnter(Collider other)
    {
        if(other.CompareTag("AntiFlegma"))
        {
            StopFlegmastula();
        }
    }
}
