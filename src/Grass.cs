using UnityEngine;

public class Grass : EventTrigger
{
    Animator ThisAnim;
    // Start is called before the first frame update
    void Start()
    {
        ThisAnim = GetComponent<Animator>();
    }

    protected override void ActivateEvent()
    {
        base.ActivateEvent();
        // Plays the impact each time the player enters, since Activated never becomes true here.
        ThisAnim.SetTrigger("Impact");
    }

    protected override void DeactivateEvent()
    {
        base.DeactivateEvent();
    }
}
