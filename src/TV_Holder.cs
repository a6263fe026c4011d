/*
 * Grip point that captures the player on contact. It unlocks an achievement, empties both of the
 * player's hands, parents the player to this transform at its origin facing along -up, and records
 * the capture, so DisableGrip cancels the parent TVGRIPPER's grip only when nothing was caught.
 */
using UnityEngine;

public class TV_Holder : MonoBehaviour
{
    public bool StartLerping;
    public bool RobotWasTaken;
    private void OnTriggerEnter(Collider other)
    {
        if (other.transform.CompareTag("Player") )
        {
            {
                RobotWasTaken = true;
                GetComponent<UnlockAchievement>().Unlock();
                Player_Movement.instance.EmptyHand(1);
                Player_Movement.instance.EmptyHand(2);
                other.transform.SetParent(transform);
                Player_Movement.instance.transform.forward = -transform.up;
                other.transform.localPosition = Vector3.zero;
                Player_Movement.instance.RobotWasTaken();
            }
        }
    }
    private void OnDisable()
    {


        if (!StartLerping)
        {
            Animator Creature = GetComponentInParent<Animator>();
        }
    }

    public void DisableGrip()
    {
        if(!RobotWasTaken)
        {
            GetComponentInParent<TVGRIPPER>().CancelGrip();
        }
    }
    private void Update()
    {
        
    }
}
