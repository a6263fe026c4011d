/*
 * Moves the monorail with a NavMeshAgent, either one stop left or right of the current target or
 * straight to a called stop. Before each move the agent is halted, and this object turns 180° when
 * the direction changes. TrainItself is unparented during the turn, so its world pose does not
 * change. MovingNow blocks further CallTrain calls until Update sees arrival. Reaching a BusStop
 * darkens a child TrainButton's signs and stops the sound.
 */
using UnityEngine;
using UnityEngine.AI;

public class Train : MonoBehaviour
{
    NavMeshAgent Agent;
    public Transform CurrentTarget;
    public Transform TrainItself;
    bool MovingNow;
    public bool FacingLeft = true;

    private void Awake()
    {
        Agent = GetComponent<NavMeshAgent>();
    }

    public void MoveLeft()
    {
        // A call in the direction already faced is ignored while the agent moves; a call in the
        // opposite direction reverses at once.
        if(FacingLeft == true && Agent.velocity != Vector3.zero) { return; }
        GetComponent<AudioSource>().Play();

        Agent.velocity = Vector3.zero;
        Agent.isStopped = true;

        TrainItself.SetParent(null);

        if(FacingLeft == false)
        {
            transform.eulerAngles -= new Vector3(0, 180, 0);
            FacingLeft = true;
        }

        TrainItself.SetParent(transform);

        // At the left end both lookups return null, so CurrentTarget stays the same and the agent
        // resumes toward its previous destination.
        if (Monorail_Systems.instance.ReturnLeftPoint(CurrentTarget) != null)
        {
            CurrentTarget = Monorail_Systems.instance.ReturnLeftPoint(CurrentTarget);
            Agent.SetDestination(CurrentTarget.position);
        }

        Agent.isStopped = false;
    }


    public void MoveRight()
    {
        if (FacingLeft == false && Agent.velocity != Vector3.zero) { return; }

        GetComponent<AudioSource>().Play();

        Agent.velocity = Vector3.zero;
        Agent.isStopped = true;

        TrainItself.SetParent(null);

        if (FacingLeft == true)
        {
            transform.eulerAngles += new Vector3(0, 180, 0);
            FacingLeft = false;
        }

        TrainItself.SetParent(transform);

        if (Monorail_Systems.instance.ReturnRightPoint(CurrentTarget) != null)
        {
            CurrentTarget = Monorail_Systems.instance.ReturnRightPoint(CurrentTarget);
            Agent.SetDestination(CurrentTarget.position);
        }

        Agent.isStopped = false;

    }

    public void CallTrain(Transform Target)
    {
        if (MovingNow) { return; }
        MovingNow = true;
        string OldLetter = CurrentTarget.name;
        string NewLetter = Target.name;
        CurrentTarget = Target;
        Agent.velocity = Vector3.zero;
        Agent.isStopped = true;

        TrainItself.SetParent(null);

        // Direction comes from the last characters of the stop names. Going from a stop ending in
        // 'B' to one ending in 'D' compares 'D' > 'B' and faces left; an equal or lower character
        // faces right.
        if(NewLetter[NewLetter.Length - 1] > OldLetter[OldLetter.Length - 1])
        {
            if(FacingLeft == false)
            {
                transform.eulerAngles += new Vector3(0, 180, 0);
                FacingLeft = true;
            }
        }
        else
        {
            if(FacingLeft == true)
            {
                transform.eulerAngles += new Vector3(0, 180, 0);
                FacingLeft = false;
            }
        }

        TrainItself.SetParent(transform);

        Agent.isStopped = false;

        Agent.SetDestination(CurrentTarget.position);



    }

    private void Update()
    {
        if (MovingNow)
        {
            // The call ends once the train is within stopping distance of its ready path.
            if (!Agent.pathPending && Agent.remainingDistance < Agent.stoppingDistance)
            {
                MovingNow = false;
            }
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("BusStop"))
        {
            GetComponentInChildren<TrainButton>().DiactivateButton();
            GetComponent<AudioSource>().Stop();
        }
    }
}
