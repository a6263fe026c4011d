/*
 * Base class for player-proximity triggers. While the player stays inside and Activated is false,
 * ActivateEvent is called once, until the player leaves. Leaving clears the nearby flag and, if
 * Activated is set, calls DeactivateEvent. Subclasses set Activated themselves.
 */
using UnityEngine;

public class EventTrigger : MonoBehaviour
{
    bool Nearby;
    protected Transform PlayerNearby;
    protected bool Activated;

    private void OnTriggerStay(Collider other)
    {
        if (Nearby == false && other.CompareTag("Player") && Activated == false)
        {
            Nearby = true;
            PlayerNearby = other.transform;
            ActivateEvent();
        }
    }


    private void OnTriggerExit(Collider other)
    {
        if (Nearby == true && other.CompareTag("Player"))
        {
            Nearby = false;
        }


        if (other.CompareTag("Player") && Activated == true)
        {
            DeactivateEvent();
        }
    }

    protected virtual void ActivateEvent()
    {

    }

    protected virtual void DeactivateEvent()
    {

    }
}
