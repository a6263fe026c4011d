/*
 * Detection trigger for a parent Spider: a player entering starts the circling only while the
 * spider is calm, so entries during a chase or a return are ignored.
 */
using UnityEngine;

public class SpiderDetectionSphere : DetectionSphereMaster
{
     Spider SpiderAI;
    protected override void Awake() 
    {
        SpiderAI = GetComponentInParent<Spider>();
    }
    protected override void Start()
    {
       
    }
    protected override void PlayerTouched()
    {
       if(SpiderAI.CurrentState == AIState.Calm)
        {
            SpiderAI.StartPlayingAround();
        }

    }
    protected override void PlayerExit()
    {
        base.PlayerExit();
    }
}
