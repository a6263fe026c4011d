/*
 * Stops a beetle by disabling its Beetle behaviour and NavMeshAgent and playing a sound; the
 * automatic event toggles both on or off together and plays the sound either way.
 */
using UnityEngine;
using UnityEngine.AI;
public class Beetle_CommonObject : CommonObject
{
    public override void ActivateAdvancedObj()
    {
        GetComponent<Beetle>().enabled = false;
        GetComponent<NavMeshAgent>().enabled = false;
        GetComponent<AudioSource>().Play();
    }

    public override void ActivateAutomaticEvent()
    {
        if (GetComponent<Beetle>().enabled == true)
        {
            GetComponent<Beetle>().enabled = false;
            GetComponent<NavMeshAgent>().enabled = false;
            GetComponent<AudioSource>().Play();
        }
        else
        {
            GetComponent<Beetle>().enabled = true;
            GetComponent<NavMeshAgent>().enabled = true;
            GetComponent<AudioSource>().Play();
        }
    }
}
