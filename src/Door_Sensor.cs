/*
 * A quest sensor that drives a SwitcherDoor without calling the base effects. Activation marks it
 * activated, opens the door if one is linked and turns its emission green. Deactivation closes the
 * door and turns the emission red.
 */
using UnityEngine;

public class Door_Sensor : Quest_Object
{
    public SwitcherDoor SwitcherDoor;

    protected override void ShowEffectOfActivation()
    {
        Activated = true;
        if(SwitcherDoor != null)
        {
            SwitcherDoor.ActivateObject();
        }
        GetComponent<Renderer>().material.SetColor("_EmissionColor", Color.green);
    }
    protected override void ShowEffectOfDeActivation()
    {
        if(SwitcherDoor != null)
        {
            SwitcherDoor.DeActivateObject();
        }
        GetComponent<Renderer>().material.SetColor("_EmissionColor", Color.red);
    }


}
