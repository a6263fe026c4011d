/*
 * Changes the player's footstep sound while the player is inside this trigger or touching this
 * collider. It hands SurfaceSteps to the FX_Anim_Sync in the player's children and restores the
 * default steps when the player leaves.
 */
using UnityEngine;

public class AudioSurface : MonoBehaviour {

    public AudioFX SurfaceSteps;

    private void OnTriggerEnter(Collider other)
    {
        if(other.CompareTag("Player") && SurfaceSteps != null)
        {
            other.GetComponentInChildren<FX_Anim_Sync>().SetSteps(SurfaceSteps);
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if(other.CompareTag("Player"))
        {
            other.GetComponentInChildren<FX_Anim_Sync>().ExitSpecialSteps();
        }
    }

    /// <summary>
    /// This runs on every physics step of contact, so the surface sound is set again on each step
    /// rather than only once.
    /// </summary>
    private void OnCollisionStay(Collision other)
    {
        if(other.gameObject.CompareTag("Player") && SurfaceSteps != null)
        {
            other.gameObject.GetComponentInChildren<FX_Anim_Sync>().SetSteps(SurfaceSteps);
        }
    }

    private void OnCollisionExit(Collision other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            other.gameObject.GetComponentInChildren<FX_Anim_Sync>().ExitSpecialSteps();
        }
    }
}
