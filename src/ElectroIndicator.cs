/*
 * Shifts its emission toward cyan through ChangeEmissionColor before the base activation.
 */
using UnityEngine;

public class ElectroIndicator : Switcher_Event
{
    public override void ActivateObject()
    {
        GetComponent<ChangeEmissionColor>().ChangeColor(Color.cyan, 2f);
        base.ActivateObject();
    }
}
