/*
 * A carried bomb that goes off three seconds after activation. It empties both of the player's
 * hands, counts achievement progress, triggers the Activate animation and enables the explosion
 * trigger and particles. Half a second later it disables its own collider and physics. BombCheck
 * undoes all of this through EnableObject, so the bomb can be used again.
 */
using UnityEngine;

public class AntiFlegma_Bomb : CommonObject
{
    [Header(" Специальные параметры")]
    public SphereCollider TriggerExplosion;
    public GameObject[] Particles;
    protected bool Already_Activated;

    public override void ActivateAdvancedObj()
    {
        // Already_Activated blocks a second activation during the three-second fuse; only
        // EnableObject clears it.
        if (Already_Activated) return;

        Already_Activated = true;
        base.ActivateAdvancedObj();
        if (GetComponent<AudioSource>() != null)
            GetComponent<AudioSource>().Play();
        Invoke(nameof(LaunchParticles), 3);
    }

    public void LaunchParticles()
    {
        Player_Movement.instance.EmptyHand(1);
        Player_Movement.instance.EmptyHand(2);
        GetComponent<UniversalACH_Counter>().AddProgress();
        GetComponent<Animator>().SetTrigger("Activate");
        TriggerExplosion.enabled = true;
        foreach (GameObject obj in Particles)
        {
            obj.SetActive(true);
        }

        Invoke(nameof(DisableObject), 0.5f);
    }


    public override void BombCheck()
    {
        base.BombCheck();
        EnableObject();
    }

    public void EnableObject()
    {
        Already_Activated = false;
        Activated = false;

        foreach (GameObject obj in Particles)
        {
            obj.SetActive(false);
        }

        TriggerExplosion.enabled = false;
        GetComponent<SphereCollider>().enabled = true;
        GetComponent<Rigidbody>().isKinematic = false;
    }

    public override void DisableObject()
    {
        CloseAllTips();
        TriggerExplosion.enabled = false;
        GetComponent<SphereCollider>().enabled = false;
        GetComponent<Rigidbody>().isKinematic = true;
    }
}
