/*
 * Detection trigger for a parent Flegma_Robot_AI whose radius shrinks as Robot_Flegm grows and is
 * refreshed once a second. A player entering may start a chase, which switches to the chase radius
 * and stops the refresh. Leaving stops the chase, and CalmDown restarts the refresh.
 */
using UnityEngine;

public class NewDetectionSphere : DetectionSphereMaster
{
   
     Flegma_Robot_AI Robot;
     Spider Spider;
    protected override void Awake()
    {
        Robot = GetComponentInParent<Flegma_Robot_AI>();

    }

    public void UpdateSphere()
    {
        // For example, a DetectionRadius of 10 with Robot_Flegm 4 gives 8 here, and about 7.33 in
        // CalmDown; CalmDown's value lasts only until this refresh runs one second later.
        GetComponent<SphereCollider>().radius = Robot.DetectionRadius - GameData_Saver.Instance.LocalProgressData.Robot_Flegm / 2;
    }
    protected override void Start()
    {
        
        InvokeRepeating("UpdateSphere", 1, 1);
     
    }
    private void OnDrawGizmos()
    {


    }
    public void CalmDown()
    {
        InvokeRepeating("UpdateSphere",1, 1);
        GetComponent<SphereCollider>().radius = Robot.DetectionRadius - GameData_Saver.Instance.LocalProgressData.Robot_Flegm / 1.5f;
    }

    protected override void PlayerTouched()
    {

        // The roll gives 0 to 9 and must exceed Robot_Flegm, so at 9 or more the robot never
        // chases. In stealth, a second roll above 4 (half the time) is also needed.
        if(Random.Range(0,10) >GameData_Saver.Instance.LocalProgressData.Robot_Flegm) 
        {
            if (Player_Movement.instance.ReturnInStealth() == 0)
            {
                StartChase();
            }
            else
            {
                
                if (Random.Range(0, 10) > 4)
                {
                    StartChase();
                }
            }
        }
    }

    public void StartChase()
    {
        Robot.Chase();
        CancelInvoke("UpdateSphere");
        GetComponent<SphereCollider>().radius = Robot.ChaseRadius - GameData_Saver.Instance.LocalProgressData.Robot_Flegm;
    }
    protected override void PlayerExit()
    {
        print("Why Stop");
        Robot.StopChase();
    }


}
