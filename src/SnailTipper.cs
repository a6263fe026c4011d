/*
 * Sets the Animator's "Nearby" bool while the player is inside this object's trigger and clears it
 * when the player leaves.
 */
using UnityEngine;

public class SnailTipper : MonoBehaviour
{


    Animator ThisAnim;

    void OnEnable()
    {
        // The Animator is fetched on each enable, before any trigger event can use it.
        ThisAnim = GetComponent<Animator>();
    }





    void OnTriggerEnter(Collider other)
    {

        if (other.CompareTag("Player"))
        {
            ThisAnim.SetBool("Nearby", true);
        }

    }


    void OnTriggerExit(Collider other)
    {

        if (other.CompareTag("Player"))
        {
            ThisAnim.SetBool("Nearby", false);
        }

    }


}
