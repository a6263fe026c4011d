/*
 * Lets the player trigger an object from inside its trigger volume, either with one press of the
 * Activate button or by holding it. Entering the trigger shows the on-screen tips and marks the
 * player as nearby, and leaving clears that. Update reads the button each frame only while Nearby
 * is set. ActivateObject toggles Activated: it fires OnActivate when turning on and calls
 * DeactivateObject when turning off, and subclasses override either method to add behaviour.
 */
using UnityEngine;
using UnityEngine.Events;

public class Activatable_Object : MonoBehaviour
{
    protected Transform PlayerNearby;
    protected bool Nearby;
    public bool Activated;
    public UnityEvent OnActivate;
    public bool LongPress;
    private float Timer;
    public bool NeedToDiactivateWhenExit;

    protected void OnTriggerEnter(Collider collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            if (!Activated)
            {
                Canvas_Director.instance.ShowETip();
            }
            if (LongPress)
            {
                Canvas_Director.instance.ShowExclamation();
            }
            // A CommonObject counts the player as nearby only when Player_Movement reports a free
            // spot; otherwise Nearby stays false and presses are ignored.
            if (this is CommonObject)
            {
                if (Player_Movement.instance.CheckForFreeSpot())
                {
                    PlayerNearby = collision.transform;
                    Nearby = true;
                }
                else
                {
                    PlayerNearby = null;
                    Nearby = false;
                }
            }
            else
            {
                PlayerNearby = collision.transform;
                Nearby = true;
            }
        }
    }

    protected void OnTriggerExit(Collider collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            // With NeedToDiactivateWhenExit set, walking away resets Activated, so the next visit
            // can activate the object again.
            if (NeedToDiactivateWhenExit)
                Activated = false;
            Canvas_Director.instance.CloseETip();
            PlayerNearby = null;
            Nearby = false;
        }
    }

    protected void Update()
    {
        if (!LongPress)
        {
            // Single-press mode also requires empty hands, which the long-press branch does not
            // check.
            if (Input.GetButtonDown("Activate") && Nearby && !Activated && Player_Movement.instance.AreHandsEmpty())
            {
                ActivateObject();
                
            }
        }
        else
        {
            if (Nearby)
            {
                if (Input.GetButton("Activate") && !Activated)
                {
                    
                    // Holding fills Timer with unscaled time, so a zero timeScale does not stop
                    // it; about 1.4 s of holding activates the object and resets Timer.
                    if (Timer < 1.4f)
                    {
                        Timer += Time.unscaledDeltaTime;
                        Canvas_Director.instance.ShowEProgress(Timer);
                    }
                    else
                    {
                        ActivateObject();
                        Timer = 0f;
                    }
                }
                else
                {
                    // Releasing drains Timer at half speed: a bar at 1.0 s takes 2 s to empty, and
                    // pressing again resumes from what is left.
                    if (Timer > 0f)
                    {
                        Timer -= Time.unscaledDeltaTime/2;
                        Canvas_Director.instance.ShowEProgress(Timer);
                    }  
                }
            }
        }
    }

    public virtual void ActivateObject()
    {
        if (!Activated)
        {
            Activated = true;
            OnActivate.Invoke();
            
        }
        else
        {
            // An already activated object runs DeactivateObject before Activated goes false, so
            // overrides still see the activated state.
            DeactivateObject();
            Activated = false;
        }
        Canvas_Director.instance.CloseETip();
    }

    public virtual void DeactivateObject()
    {

    }

    /// <summary>
    /// Lets subclasses drop the tip and forget the player without waiting for a trigger exit.
    /// </summary>
    protected void CloseAllTips()
    {
        Canvas_Director.instance.CloseETip();
        PlayerNearby = null;
        Nearby = false;
    }
    
}
