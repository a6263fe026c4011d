using UnityEngine;

public class Beetle : AI {

	// Use this for initialization
	void Start () {
		Current_State = AI_State.PATROL;
	}
	
	// Update is called once per frame
	protected void Update () {
		// Reaching the destination within stopping distance lets the AI decide whether to pause,
		// once the path to it is ready.
		if(!Agent.pathPending && Agent.remainingDistance <= Agent.stoppingDistance)
				DecideToMakePauseOrNot ();
	}
}
