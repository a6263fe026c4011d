/*
 * Button that activates only while QuestObjectToCheck is activated and fires EventForNotActive
 * otherwise; a successful press clears Activated one second later, so it can be pressed again.
 */
using UnityEngine;
using UnityEngine.Events;

public class Prisma_Button : Activatable_Object
{
    public Quest_Object QuestObjectToCheck;
    public UnityEvent EventForNotActive;

    void Start()
    {
        
    }

    public override void ActivateObject()
    {
        if(QuestObjectToCheck.Activated)
        {
            Invoke(nameof(DeactivateActivation),1f);
            base.ActivateObject();
        }
        else
        {
            EventForNotActive.Invoke();
        }
    }

    public void DeactivateActivation()
    {
        Activated = false;
    }
}
