/*
 * An umbrella item whose placement toggles the animator's Activate flag and plays its sound when
 * it has one. When CommonObject calls DisableObject after a drop, the shield closes.
 */
using UnityEngine;

public class Umbrella_Shield : CommonObject
{
    public override void ActivateAdvancedObj()
    {
        base.ActivateAdvancedObj();
        if (GetComponent<Animator>().GetBool("Activate") == true)
        {
            GetComponent<Animator>().SetBool("Activate", false);
        }
        else
        {
            GetComponent<Animator>().SetBool("Activate", true);
        }

        if(GetComponent<AudioSource>() != null)
        {
            GetComponent<AudioSource>().Play();
        }
    }

    public override void DisableObject()
    {
        // The sound plays only when an open shield with a sound closes.
        if (GetComponent<Animator>().GetBool("Activate") == true && GetComponent<AudioSource>() != null)
        {
            GetComponent<AudioSource>().Play();
        }
        GetComponent<Animator>().SetBool("Activate", false);
    }
}
