/*
 * A Quest_Object whose activation also has Canvas_Director show consequences, and whose empty
 * deactivation skips the base OnDiactivate event.
 */
using UnityEngine;

public class GRX_QuestPlace : Quest_Object
{
    void Start()
    {
        base.Start();
    }
    protected override void ShowEffectOfActivation()
    {
        base.ShowEffectOfActivation();
        Canvas_Director.instance.ShowConsequences();
    }

    protected override  void ShowEffectOfDeActivation()
    {
    }
}
