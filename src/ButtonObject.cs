/*
 * A switch that plays its sound when it has one and passes activation and deactivation on to a
 * connected switcher.
 */
using UnityEngine;

public class ButtonObject : Switcher_Event
{
    public Switcher_Event ConnectedObject;

    public override void ActivateObject()
    {
        if(GetComponent<AudioSource>() != null)
        {
            GetComponent<AudioSource>().Play();
        }
        ConnectedObject.ActivateObject();
        base.ActivateObject();
        // Activated is cleared after the base call, so the button does not keep an activated
        // state.
        Activated = false;
    }

    public override void DeActivateObject()
    {
         if(GetComponent<AudioSource>() != null)
        {
            GetComponent<AudioSource>().Play();
        }
        ConnectedObject.DeActivateObject();
        base.DeActivateObject();
    }
}
