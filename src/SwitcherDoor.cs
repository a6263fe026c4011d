/*
 * Drives the Animator's Open flag from the switch state and plays the same AudioSource on both
 * opening and closing. The base then updates Activated and the tip.
 */
using UnityEngine;

public class SwitcherDoor : Switcher_Event
{
    Animator ThisAnim;

    private void Awake()
    {
        ThisAnim = GetComponent<Animator>();
    }

    public override void ActivateObject()
    {
        ThisAnim.SetBool("Open", true);
        GetComponent<AudioSource>().Play();
        base.ActivateObject();
    }
    public override void DeActivateObject()
    {
        ThisAnim.SetBool("Open", false);
        GetComponent<AudioSource>().Play();
        base.DeActivateObject();
    }
}
