/*
 * Makes the player, or any collider with a CommonObject component, ride along with this surface by
 * parenting it here while inside the trigger and unparenting it on exit.
 */
using UnityEngine;

public class MagnetSurface : MonoBehaviour
{
    // Make child on trigger
    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            other.transform.SetParent(transform);
        }
        else if (other.GetComponent<CommonObject>() != null)
        {
            other.transform.SetParent(transform);
        }

    }

    //Cancel child when leave collider
    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            // Unparenting moves the object to the scene root, not back to the parent it had before
            // entering.
            other.transform.SetParent(null);
        }
        else if (other.GetComponent<CommonObject>() != null)
        {
            other.transform.SetParent(null);
        }
        
    }

}
