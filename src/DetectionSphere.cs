/*
 * Trigger sphere on a child of an AI that moves the parent's state when the player enters or
 * leaves, and resizes itself to the radius of the current state. On entry it wakes a sleeping AI
 * to AWARE or turns a patrolling one to CHASE, and sound waves add awareness. On exit while AWARE
 * it cancels the pending patrol and returns the AI to SLEEP.
 */
using UnityEngine;

public class DetectionSphere : MonoBehaviour
{
    
    private AI Intellegence;
    private SphereCollider ThisCollider;

    private void Start()
    {
        Intellegence = GetComponentInParent<AI>();
        ThisCollider = GetComponent<SphereCollider>();
        CalculateRadius();
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            if (Intellegence.Current_State == AI_State.SLEEP)
            {
                Intellegence.Current_State = AI_State.AWARE;
            }
            else if (Intellegence.Current_State == AI_State.PATROL)
            {
                Intellegence.Current_State = AI_State.CHASE;
            }
            CalculateRadius();
        }
        else if(other.CompareTag("SoundWave"))
        {
            Intellegence.AddAwareness();
        }
    }

    
    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            //Если перестал видеть, то остановится
            
            if (Intellegence.Current_State == AI_State.AWARE)
            {
                Intellegence.StopAware();
                Intellegence.Current_State = AI_State.SLEEP;
            }

            CalculateRadius();
        }
    }

    public void CalculateRadius()
    {
        // CHASE has no case, so while chasing the radius keeps whatever value it had before.
        switch (Intellegence.Current_State)
        {
            case AI_State.SLEEP:
                ThisCollider.radius = Intellegence.AwareRadius;
                break;

            case AI_State.AWARE:
                ThisCollider.radius = Intellegence.AwareDRadius;
                break;

            case AI_State.PATROL:
                ThisCollider.radius = 1;
                ThisCollider.radius = Intellegence.PatrolRadius;
                break;
        }
    }
}
