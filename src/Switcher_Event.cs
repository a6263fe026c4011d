/*
 * Base interactable switch: while a Player-tagged collider is inside its trigger, pressing the
 * Activate button calls ActivateObject or DeActivateObject depending on Activated. Only these base
 * versions update Activated and close the E tip, unless RemainTip is set, so an override that
 * skips base leaves Activated unchanged.
 */
using UnityEngine;

public class Switcher_Event : MonoBehaviour
{
    bool Nearby;
    public bool Activated;

    public bool RemainTip;

    void OnTriggerEnter(Collider collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            // The tip is shown on entry only while the switch is not activated, but it is closed
            // on every exit.
            if (!Activated) { Canvas_Director.instance.ShowETip(); }
            Nearby = true;
        }
    }
    private void OnTriggerExit(Collider collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            Canvas_Director.instance.CloseETip();
            Nearby = false;
        }
    }

    void Update()
    {
        if (Input.GetButtonDown("Activate"))
        {
            if (Nearby)
            {
                if (!Activated)
                {
                    ActivateObject();
                }
                else
                {
                    DeActivateObject();
                }
            }
        }
    }

    public virtual void ActivateObject()
    {
        Activated = true;
        if (!RemainTip)
        {
            Canvas_Director.instance.CloseETip();
        }
    }
    public virtual void DeActivateObject()
    {
        Activated = false;
        if (!RemainTip)
        {
            Canvas_Director.instance.CloseETip();
        }
    }
}
