/*
 * Spider that stays calm until its detection sphere calls StartPlayingAround, then circles the
 * player, picking a random point near them every 1 to 1.5 seconds. Three passes in ten start an
 * attack phase, which speeds it up, plays the attack sound and animation, and after a second
 * lunges straight at the player. Touching the player during an attack calls AddDamage twice and
 * ends the phase a second later. An ElectroCharge hit during an attack stops the loop and sends it
 * home, with detection off for 2 seconds before it is calm again.
 */
using UnityEngine;
using UnityEngine.AI;
using System.Collections;

public class Spider : MonoBehaviour
{
    Animator ThisAnim;
    public AudioSource Running;
    NavMeshAgent ThisAgent;
    Vector3 DefaultPosition;
    
     public AIState CurrentState;
    Transform Player;
    bool Stopped;
    Vector3 NearTargett;
    Coroutine Cora;
    /// <summary>
    /// Set by the attack roll and cleared by a hit, a zap or the next loop pass; both trigger
    /// reactions require it.
    /// </summary>
    public bool InAttackPhase;
    bool ReturningBackToPlace;
    AudioSource[] AudioSources;
    public SphereCollider DetectionCollider;
    private void Awake()
    {
        ThisAgent = GetComponent<NavMeshAgent>();
    }
    void Start()
    {
        ThisAnim = GetComponent<Animator>();
        Player = GameObject.FindGameObjectWithTag("Player").transform;
        DefaultPosition = transform.position;
        AudioSources = GetComponents<AudioSource>();
        
    }
    private void OnTriggerEnter(Collider other)
    {
        if(other.CompareTag("ElectroCharge")&&InAttackPhase)
        {
            ReturnBackToDefaultPlace();
            ThisAnim.SetTrigger("Dmg");
            InAttackPhase = false;
        }
        else if (other.CompareTag("Player")&& InAttackPhase)
        {
            // The flag stays true for that second, so a fresh player contact within it deals
            // damage again.
            Invoke("NotAttackPhase", 1);
            Player_Movement.instance.AddDamage();
            Player_Movement.instance.AddDamage();
        }
    }

    void NotAttackPhase()
    {
        InAttackPhase = false;
    }


    public void ReturnBackToDefaultPlace()
    {
        ReturningBackToPlace = true;
        if(Cora!=null)
        StopCoroutine(Cora);
        StopAttackVisualEffect();
        // Detection stays off during the 2-second return, so the sphere cannot restart the chase,
        // and ReturningBackToPlace also blocks StartPlayingAround.
        DetectionCollider.enabled=false;
        ThisAgent.SetDestination(DefaultPosition);
        Invoke("DisableReturnBackToPlace", 2);
    }
    void DisableReturnBackToPlace()
    {
        CurrentState = AIState.Calm;
        DetectionCollider.enabled = true;
        ReturningBackToPlace = false;

    }

    private void OnDrawGizmos()
    {
        if(NearTargett!=Vector3.zero)
        {
            Gizmos.color = Color.red;
            Gizmos.DrawSphere(NearTargett, 1);
        }
    }
    /*Player start run towards him, Spider detects that and run towards player certain distance between him*/
    public void StartPlayingAround()
    {
        if(!ReturningBackToPlace)
        Cora = StartCoroutine(GoToNextTargetAroundPlayer());
    }
   
    
    IEnumerator GoToNextTargetAroundPlayer()
    {
        CurrentState = AIState.Chase;
        while(CurrentState == AIState.Chase)
        {
            InAttackPhase = false;
            // Integer Random.Range gives an offset from -3 to 2 on each axis, and y stays at the
            // spider's own height.
            Vector3 NearTarget = new Vector3(Player.transform.position.x, transform.position.y, Player.transform.position.z)+new Vector3(Random.Range(-3, 3), 0, Random.Range(-3, 3));
            ThisAgent.SetDestination(NearTarget);
            StopAttackVisualEffect();
            int Choice = Random.Range(0, 10);
            // A Choice of 7, 8 or 9 out of 0 to 9 means an attack follows three passes in ten.
            if (Choice > 6)
            {
                InAttackPhase = true;
                AttackVisualEffect();
                yield return new WaitForSeconds(1);
                Vector3 AttackTarget = new Vector3(Player.transform.position.x, transform.position.y, Player.transform.position.z);
                ThisAgent.SetDestination(AttackTarget);
            }
            yield return new WaitForSeconds(Random.Range(1, 1.5f));
        }
    }

    public  void StopAttackVisualEffect()
    {
        // Indices 2 here and 1 in Update depend on the order of the AudioSource components on this
        // object.
        AudioSources[2].Stop();
        ThisAnim.SetBool("Attack", false);
        ThisAgent.speed = 15;
    }
    public void AttackVisualEffect()
    {
        AudioSources[2].Play();
        ThisAgent.speed = 25;
        ThisAnim.SetBool("Attack", true);
    }
    void Update()
    {
        if (ThisAgent.velocity.magnitude > 0)
        {
            ThisAnim.SetBool("Run", true);
            if (!AudioSources[1].isPlaying)
            {
                AudioSources[1].Play();
            }
        }
        else
        {
            ThisAnim.SetBool("Run", false);
            AudioSources[1].Stop();
        }
       
    }
}
