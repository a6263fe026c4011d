/*
 * On activation, triggers Carma_Police if there is one, plays the Circle animation state, runs the
 * base activation and plays its audio.
 */
using UnityEngine;

public class Carousel_SwitcherEvent : Switcher_Event
{
    void Start()
    {
        
    }

    public override void ActivateObject()
    {
        if(GetComponent<Carma_Police>() != null)
        {
            GetComponent<Carma_Police>().ActivateCarma();
        }
        GetComponent<Animator>().Play("Circle");
        base.ActivateObject();
        GetComponent<AudioSource>().Play();
    }
}
