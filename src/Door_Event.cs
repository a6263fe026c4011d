/*
 * A door that opens when the player enters its trigger and closes when they leave, if its
 * conditions hold. With QuestAndElectro off, either an activated Node_Object or any charged source
 * is enough. With it on, both are required. The Animator is taken from this object, or from a
 * parent when this object has none.
 */
using UnityEngine;

public class Door_Event : EventTrigger
{
    private Animator ThisAnim;
    public Quest_Object Node_Object;
    public Electro_Aggregator[] ElectroSource;
    public bool QuestAndElectro;

    /// <summary>
    /// Returns true as soon as one source is charged, and false for an empty array.
    /// </summary>
    public bool OneOfCharges()
    {
        if (ElectroSource.Length > 0)
        {
            foreach (Electro_Aggregator Source in ElectroSource)
            {
                if (Source.Charged)
                {
                    return true;
                }
            }
        }
        return false;
    }

    // Start is called before the first frame update
    void Start()
    {
        ThisAnim = GetComponent<Animator>();
        if(ThisAnim == null)
        {
            ThisAnim = GetComponentInParent<Animator>();
        }
    }

  

    protected override void ActivateEvent()
    {
        if(QuestAndElectro == false)
        {
            // For example, with no Node_Object and one of two sources charged, the door opens in
            // this mode but not in the strict mode below.
            if ((Node_Object != null && Node_Object.Activated == true) || (ElectroSource.Length > 0 && OneOfCharges() == true))
            {
                Activated = true;
                ThisAnim.SetBool("Open", true);
                GetComponent<AudioSource>().Play();
            }
        }
        else
        {
            if (Node_Object != null && Node_Object.Activated == true && ElectroSource.Length > 0 && OneOfCharges() == true)
            {
                Activated = true;
                ThisAnim.SetBool("Open", true);
                GetComponent<AudioSource>().Play();
            }
        }
    }

    protected override void DeactivateEvent()
    {
        if (ThisAnim.GetBool("Open") == true) // Фиксит мигание при проходе сквозь 2 одинаковых колайдера из-за того что он вызыватся у обоих - и обратно закрывает дверь
        {
            Activated = false;
            ThisAnim.SetBool("Open", false);
            GetComponent<AudioSource>().Play();
        }

        
    }
}
