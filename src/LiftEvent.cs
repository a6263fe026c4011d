/*
 * Moves this object vertically between BotPos and TopPos and flips direction on each trigger,
 * optionally waiting until a Quest_Object is activated. ActivateEvent starts the outward move and
 * DeactivateEvent the return, and Reversed swaps which end each one heads for. Cora holds the
 * running travel coroutine, so a new move stops the old one first. The parent Animator's LiftUp
 * flag is set when an activation starts and cleared when travel ends or on deactivation.
 */
using UnityEngine;
using System.Collections;

public class LiftEvent : EventTrigger
{
    private Animator ThisAnim;
    private AudioSource Audio;

    public Quest_Object Node_Object;

    [Header("Positions")]
    public float Speed;
    public Transform TopPos;
    public Transform BotPos;

    Coroutine Cora;

    public bool Reversed;

    void Start()
    {
        Audio = GetComponent<AudioSource>();
        ThisAnim = GetComponentInParent<Animator>();
    }

    protected override void ActivateEvent()
    {
        // When the lift is already activated, a new trigger goes to the base class's
        // DeactivateEvent and starts no move.
        if (Activated)
        {
            base.DeactivateEvent();
            return;
        }
        // With a Node_Object assigned, the lift moves only once that quest object is activated;
        // until then the trigger is ignored and Activated stays false.
        if (Node_Object != null)
        {
            if (Node_Object.Activated)
            {
                Audio.Play();
                Activated = true;
                if (Cora != null)
                {
                    StopCoroutine(Cora);
                }
                if (!Reversed)
                {
                    Cora = StartCoroutine(LiftUp());
                }
                else
                {
                    Cora = StartCoroutine(LiftDown());
                }
                ThisAnim.SetBool("LiftUp", true);
            }
        }
        else
        {
            Audio.Play();
            Activated = true;
            if (Cora != null)
            {
                StopCoroutine(Cora);
            }
            if (!Reversed)
            {
                Cora = StartCoroutine(LiftUp());
            }
            else
            {
                Cora = StartCoroutine(LiftDown());
            }
            ThisAnim.SetBool("LiftUp", true);
        }
    }
    protected override void DeactivateEvent()
    {
        Activated = false;
        if (Cora != null)
        {
            StopCoroutine(Cora);
        }
        if (!Reversed)
        {
            Cora = StartCoroutine(LiftDown());
        }
        else
        {
            Cora = StartCoroutine(LiftUp());
        }

        Audio.Stop();
        Audio.Play();

        ThisAnim.SetBool("LiftUp", false);
    }

    IEnumerator LiftUp()
    {
        while(transform.position.y < TopPos.position.y)
        {
            // Each pass moves Speed times Time.deltaTime. For example, Speed 2 at 0.02 s per frame
            // moves 0.04 units, so the lift can stop up to one step past TopPos.
            yield return new WaitForSeconds(0.005f);
            transform.position += new Vector3(0, Speed, 0) * Time.deltaTime;
        }
        ThisAnim.SetBool("LiftUp", false);
    }

    IEnumerator LiftDown()
    {
        while (transform.position.y > BotPos.position.y)
        {
            yield return new WaitForSeconds(0.005f);
            transform.position -= new Vector3(0, Speed, 0) * Time.deltaTime;
        }
        ThisAnim.SetBool("LiftUp", false);
    }

    /// <summary>
    /// Toggles the lift from outside the trigger. When activated it calls this class's
    /// DeactivateEvent override directly, which differs from ActivateEvent's own base call.
    /// </summary>
    public void ExternalCall_Lift()
    {
        if (!Activated)
        {
            ActivateEvent();
        }
        else
        {
            DeactivateEvent();
        }
    }

    private void Update()
    {
        
    }
}
