/*
 * Relays animation events to two inspector UnityEvents and sets the Animator bool named in
 * BoolAnimName from a single argument.
 */
using UnityEngine;
using UnityEngine.Events;

public class UniversalAnimatorEvent : MonoBehaviour
{
    public string BoolAnimName;
    public UnityEvent OnAnimationEvent;
    public UnityEvent OnAnimationEvent1;

    public void PlayAnimationViaBool(bool choice)
    {
        GetComponent<Animator>().SetBool(BoolAnimName, choice);
    }

    public void LaunchEvent()
    {
        OnAnimationEvent.Invoke();
    }

    public void LaunchEvent1()
    {
        OnAnimationEvent1.Invoke();
    }
}
