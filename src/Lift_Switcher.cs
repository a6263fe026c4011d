/*
 * Each press toggles this object's LiftEvent, unless WithButton is set.
 */
using UnityEngine;

public class Lift_Switcher : Switcher_Event
{
    public bool WithButton;

    public override void ActivateObject()
    {
        if (!WithButton)
        {
            GetComponent<LiftEvent>().ExternalCall_Lift();
        }
    }
}
