/*
 * Each press moves the parent Train one stop left or right, lights Sign at emission 2.5 and
 * darkens OtherSign. Train calls DiactivateButton at a bus stop to darken both signs.
 */
using UnityEngine;

public class TrainButton : Switcher_Event
{
    public ChangeEmissionColor Sign;
    public ChangeEmissionColor OtherSign;

    public bool Left;

    public override void ActivateObject()
    {
        if (Left)
        {
            GetComponentInParent<Train>().MoveLeft();
        }
        else
        {
            GetComponentInParent<Train>().MoveRight();
        }

        Sign.EmissionPower = 2.5f;
        OtherSign.EmissionPower = 0f;
    }
    public override void DeActivateObject()
    {
    }

    public void DiactivateButton()
    {
        Sign.EmissionPower = 0f;
        OtherSign.EmissionPower = 0f;
    }
}
