/*
 * Creature with four states, whose setter reacts at once: assigning CurrentState runs
 * DecideWhatToDo, which sets speed, stopping and animation for the new state. Patrol walks to a
 * random child of MainPath, and Update switches to Idle on arrival. Chase re-targets the player on
 * a timer. Touching the player moves it to Attack, which stops the agent, raises the child virtual
 * camera's priority to 15 and spawns LocationLoader at the player two seconds later. AssignPatrol
 * picks Chase four times in ten and Patrol otherwise.
 */
using UnityEngine;
using UnityEngine.AI;

public class TV_Creature : MonoBehaviour
{
    public Transform MainPath;
    [SerializeField]
    CREATURE_STATE curState;
    /// <summary>
    /// Assigning through this property is what applies a state; changing curState directly, as the
    /// inspector does, has no effect until DecideWhatToDo runs.
    /// </summary>
    public CREATURE_STATE CurrentState
    {
        get
        {
            return curState;
        }
        set
        {
            curState = value;
            DecideWhatToDo();
        }
    }
    NavMeshAgent thisAgent;
    Animator ThisAnim;
    bool Chase;
    Cinemachine.CinemachineVirtualCamera Cam;
    public GameObject LocationLoader;
    private void Awake()
    {
        thisAgent = GetComponent<NavMeshAgent>();
        ThisAnim = GetComponent<Animator>();
        Cam = GetComponentInChildren<Cinemachine.CinemachineVirtualCamera>();
    }

    void Start()
    {
        DecideWhatToDo();
    }
    public void DecideWhatToDo()
    {
        switch(CurrentState)
        {
            case CREATURE_STATE.Chase:
                thisAgent.speed = 7.5f; 
                thisAgent.isStopped = false;
                ThisAnim.SetFloat("speed", 1.5f);
                // Robot_Flegm is a float: 1 gives every 2 seconds, 4 every half second; at 0 the
                // rate is infinite, so FindPlayer runs once.
                InvokeRepeating("FindPlayer", 0.5f, 2/GameData_Saver.Instance.LocalProgressData.Robot_Flegm);
                break;
            case CREATURE_STATE.Patrol:
                thisAgent.speed = 5; 
                ThisAnim.SetFloat("speed", 1);
                // Each non-chase state cancels FindPlayer, so a running chase timer stops steering
                // the agent.
                CancelInvoke("FindPlayer");
                ContinuePatrol();
                break;
            case CREATURE_STATE.Idle:
                thisAgent.isStopped = true;
                ThisAnim.SetTrigger("Stay");
                CancelInvoke("FindPlayer");
                break;
            case CREATURE_STATE.Attack:
                thisAgent.isStopped = true;
                CancelInvoke("FindPlayer");
                ThisAnim.SetTrigger("Attack");
                Invoke("SpawnLocationLoader", 2);
                if (Cam != null)
                {
                    Cam.m_Priority = 15;
                }
                break;
        }
    }
    public  void SpawnLocationLoader()
    {
        Instantiate(LocationLoader, Player_Movement.instance.transform.position, Quaternion.identity);
    }
    public void CanBeChased()
    {

    }
    public void AssignPatrol()
    {
        // The roll gives 0 to 9, so values 0 to 3 choose Chase.
        if(Random.Range(0,10)<4)
        {
            CurrentState = CREATURE_STATE.Chase;
        }
        else
        {
            CurrentState = CREATURE_STATE.Patrol;
        }
    }
    public void FindPlayer()
    {
        thisAgent.SetDestination(Player_Movement.instance.transform.position);
    }
    public void ContinuePatrol()
    {
        // Integer Random.Range excludes the upper bound, so any child from index 0 to childCount-1
        // can be picked, including the one just reached.
        thisAgent.SetDestination(MainPath.GetChild(Random.Range(0,MainPath.childCount)).position);
        thisAgent.isStopped = false;
    }
    void Update()
    {
        // Only a patrol arrival goes idle, once the path is ready; Idle stops the agent, so this
        // fires once per arrival.
        if(!thisAgent.isStopped && !thisAgent.pathPending && thisAgent.remainingDistance<thisAgent.stoppingDistance && CurrentState == CREATURE_STATE.Patrol)
        {
            
            CurrentState = CREATURE_STATE.Idle;
        }
       
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.CompareTag("Player"))
        {
            CurrentState = CREATURE_STATE.Attack;
        }
    }
}
