/*
 * On activation, sets the Activate flag on both ObjectOfActivation and this object's Animator. Its
 * empty deactivation skips the base OnDiactivate event.
 */
using UnityEngine;

public class Valve_Gates : Quest_Object
{
    [Header("Для анимации")]
    public Animator ObjectOfActivation;

    protected override void ShowEffectOfActivation()
    {
        base.ShowEffectOfActivation();
        ObjectOfActivation.SetBool("Activate", true);
        GetComponent<Animator>().SetBool("Activate", true);
    }
    protected override void ShowEffectOfDeActivation()
    {
    }

}
