/*
 * Invokes EnterLightManager or ExitLightManager when a Player-tagged collider enters or leaves
 * this trigger; listeners are assigned in the inspector.
 */
using UnityEngine;
using UnityEngine.Events;

public class TriggerLightOptimization : MonoBehaviour {

	public UnityEvent EnterLightManager;
	public UnityEvent ExitLightManager;

	void OnTriggerEnter (Collider other) {
		if(other.CompareTag("Player") == true)
		{
			EnterLightManager.Invoke ();
		}
	}

	void OnTriggerExit (Collider other) {
		if(other.CompareTag("Player") == true)
		{
			ExitLightManager.Invoke ();
		}
	}

	}
