/*
 * A quest object that, on activation, adds achievement progress and, if a snail animator is set,
 * fades the snail out and shows the exit two seconds later.
 */
using UnityEngine;

public class Beetle_Plate : Quest_Object
{
    [Header("For Beetle Plate")]
    public Animator Snail;
    public GameObject Exit;

    protected override void ShowEffectOfActivation()
    {
        base.ShowEffectOfActivation();
        GetComponent<UniversalACH_Counter>().AddProgress();
        if (Snail != null)
        {
            Snail.SetTrigger("Disappear");
            Invoke("ShowExit", 2f);
        }
    }

    public void ShowExit()
    {
        if (Exit != null)
        {
            Exit.SetActive(true);
        }
    }
}
