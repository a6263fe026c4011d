/*
 * Each press plays the lever sound and animation and calls Train to ThisPoint. Because the base is
 * never called, Activated stays false and every press activates again.
 */
using UnityEngine;

public class Monorail_Lever : Switcher_Event
{
    public Transform ThisPoint;
    public Train Train;
    Animator ThisAnim;

    void Start()
    {
        ThisAnim = GetComponent<Animator>();
    }

    public override void ActivateObject()
    {
        ThisAnim = GetComponent<Animator>();
        GetComponent<AudioSource>().Play();
        ThisAnim.Play("MonorailLever");
        Train.CallTrain(ThisPoint);
    }

    public override void DeActivateObject()
    {
    }
}
