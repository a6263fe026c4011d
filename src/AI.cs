using UnityEngine;
using UnityEngine.AI;

public enum AI_State
{
    SLEEP,
    AWARE,
    PATROL,
    CHASE
}

public class AI : MonoBehaviour
{
    /// <summary>
    /// Serialized backing field; setting it through Current_State runs CalculateAction, while
    /// setting the field directly does not.
    /// </summary>
    [SerializeField] private AI_State AIState;

    [Header("Путь для патрулирования")]
    public Transform PathContainer;

    [Header("Базовые характеристики")]
    public float AwareRadius;
    public float AwareDRadius;
    public float PatrolRadius;
    public float AwareTimeCoroutine;

    [Header("Ожидание на точке")]
    public float PauseTime;
    protected NavMeshAgent Agent;
    private int PathIterator;

    private bool WaitingOnPoint;
    private GameObject PlayerRobot;
    private Coroutine AwareDrain;

    public float MaxAwareness;
    public float Awareness;

    System.Collections.Generic.List<Transform> WayPoints = new System.Collections.Generic.List<Transform>();
    public AI_State Current_State
    {
        get
        {
            return AIState;
        }
        // Every assignment re-runs the state's action, even when the state is unchanged.
        set
        {
            AIState = value;
            CalculateAction();
        }

    }

    /// <summary>
    /// Sound hits count only while patrolling; reaching MaxAwareness switches to chase.
    /// </summary>
    public virtual void AddAwareness()
    {
        if (Current_State == AI_State.PATROL)
        {
            Awareness += 1;
            if (Awareness >= MaxAwareness)
            {
                Current_State = AI_State.CHASE;
            }
        }
    }

    private void OnEnable()
    {
        Enemies_Director.SetAwareFlegma += SetAwareEnemy;
    }

    private void OnDisable()
    {
        Enemies_Director.SetAwareFlegma -= SetAwareEnemy;
    }

    //Действия в зависимости от состояния
    public void CalculateAction()
    {
        // A pause at a waypoint ends with the state it was taken in.
        CancelInvoke(nameof(GoToNextPoint));
        switch (Current_State)
        {
            case AI_State.SLEEP:
                CalmDown();
                break;

            case AI_State.AWARE:
                AwareCreature();
                break;

            case AI_State.PATROL:
                GoToNextPoint();
                break;

            case AI_State.CHASE:
                Chasing();
                break;
        }
        // A child DetectionSphere is optional.
        if (GetComponentInChildren<DetectionSphere>() != null)
            GetComponentInChildren<DetectionSphere>().CalculateRadius();
    }

    public virtual void CalmDown()
    {
        
    }

    /// <summary>
    /// Aware lasts AwareTimeCoroutine seconds and then falls to patrol unless StopAware cancels the
    /// timer.
    /// </summary>
    public virtual void AwareCreature()
    {
        // The drain of an earlier patrol would put the aware enemy to sleep.
        if (AwareDrain != null)
            StopCoroutine(AwareDrain);
        Invoke(nameof(Patrolling), AwareTimeCoroutine);
    }
    
    public virtual void StopAware()
    {
        CancelInvoke(nameof(Patrolling));
    }

    public virtual void Chasing()
    {
        Agent.isStopped = false;
        if (GetComponentInChildren<DetectionSphere>() != null)
            GetComponentInChildren<DetectionSphere>().CalculateRadius();
    }

    /// <summary>
    /// Drains one awareness point every 2 s after an initial 2 s delay, then puts the enemy to
    /// sleep. For example, 3 points reach SLEEP after about 8 s. Each Patrolling call starts it
    /// again in place of the earlier one.
    /// </summary>
    System.Collections.IEnumerator MinusAware()
    {
        yield return new WaitForSeconds(2);
        while(Awareness>0)
        {
            yield return new WaitForSeconds(2);
            Awareness -= 1;
        }
        Current_State = AI_State.SLEEP;
    }

    /// <summary>
    /// Triggered by Enemies_Director for every subscribed enemy; only those within AwareRadius
    /// react. They head to a spot up to 3 units off the target on each axis.
    /// </summary>
    public virtual void SetAwareEnemy(GameObject ObjToFollow)
    {
        if (Vector3.Distance(transform.position, ObjToFollow.transform.position) < AwareRadius)
        {
            Agent.SetDestination(ObjToFollow.transform.position + new Vector3(Random.Range(-3f, 3f), 0, Random.Range(-3f, 3f)));
            if(Current_State != AI_State.AWARE && Current_State!= AI_State.CHASE)
            {
                Current_State = AI_State.AWARE;
                GetComponentInChildren<Aware_Indicator>().ShowAware();
            }
        }
    }

    /// <summary>
    /// Waypoints are gathered in Awake, so a PathContainer assigned later has no effect unless
    /// CalculatePathPoints runs again, which appends to the list.
    /// </summary>
    protected void Awake()
    {
        Agent = GetComponent<NavMeshAgent>();
        CalculatePathPoints();
    }

    public void CalculatePathPoints()
    {
        
        if (PathContainer != null)
        {
            foreach (Transform point in PathContainer)
            {
                WayPoints.Add(point);
            }
        }
    }

    // Start is called before the first frame update
    protected void Start()
    {
        // Requires Player_Movement.instance to exist before any enemy's Start.
        PlayerRobot = Player_Movement.instance.gameObject;
        CalculateAction();
    }

    //Сделать паузу
    public void DecideToMakePauseOrNot()
    {

        Stopped();
        WaitingOnPoint = true;
        // The wait is random within [PauseTime-3, PauseTime); a PauseTime below 3 gives negative
        // delays, which Invoke runs immediately.
        Invoke(nameof(GoToNextPoint), Random.Range(PauseTime-3,PauseTime));
    }

    public virtual void Stopped()
    {
        Agent.isStopped = true;
    }

    //Начать путь
    public virtual void Patrolling()
    {
        if (GetComponentInChildren<DetectionSphere>() != null)
            GetComponentInChildren<DetectionSphere>().CalculateRadius();
        Current_State = AI_State.PATROL;

        //Начать отнимать Awareness RadiuS
        if (AwareDrain != null)
            StopCoroutine(AwareDrain);
        AwareDrain = StartCoroutine(MinusAware());
    }

    public virtual void ContinuePatrol()
    {
        Agent.isStopped = false;
    }

    //Пойти к следующей точке патруля
    public void GoToNextPoint()
    {
        ContinuePatrol();

        // With no waypoints the agent is only un-stopped and keeps its previous destination.
        if (WayPoints.Count == 0)
        {
            return;
        }

        if(Agent.enabled)
        {
            Agent.SetDestination(WayPoints[PathIterator].position);
            WaitingOnPoint = false;
            // The loop wraps around: with 3 points the order is 0,1,2,0,...
            PathIterator = (PathIterator + 1) % WayPoints.Count;
        }
        
    }

    private void Update()
    {
        if (Current_State == AI_State.PATROL)
        {
            // WaitingOnPoint keeps this from scheduling a new pause every frame while standing at
            // a point; a path still pending reads the old remaining distance.
            if (!Agent.pathPending && Agent.remainingDistance < Agent.stoppingDistance && !WaitingOnPoint)
            {
                DecideToMakePauseOrNot();
            }
            
        }

        if (Current_State == AI_State.CHASE)
        {
            // The chase path is recomputed every frame toward the player's current position.
            Agent.SetDestination(PlayerRobot.transform.position);
        }
    }

    //Лови игрока (проверь есть он вообще, нет - стоп)
    protected void SetDestinationToPlayer(GameObject Position)
    {
        // A missing target stops the agent rather than leaving it going to a stale destination.
        if (Position == null)
        {
            Agent.isStopped = true;
            return;
        }


        if (Agent.enabled)
        {
            Agent.isStopped = false;
            Agent.SetDestination(Position.transform.position);
        }
    }

    protected void StopPatrolling()
    {
        Agent.isStopped = true;
    }

    //Дополнительный скрипт для анимации
    public virtual void Animating()
    {

    }

    //Умереть
    public virtual void Death()
    {
        Agent.isStopped = true;

    }

    //Отображение радиуса в сцене
    protected void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(transform.position, AwareRadius);
    }
}
