/*
 * Raises OnEnter or OnExit when a Player-tagged collider enters or leaves this trigger; listeners
 * are wired in the inspector.
 */
using UnityEngine;
using UnityEngine.Events;

public class SpecialLightOptimization : MonoBehaviour {

	public UnityEvent OnExit;
	public UnityEvent OnEnter;

	void OnTriggerExit(Collider other)
	{
		if(other.CompareTag("Player") == true)
		{
			OnExit.Invoke ();
		}
	}

	void OnTriggerEnter(Collider other)
	{
		if(other.CompareTag("Player") == true)
		{
			OnEnter.Invoke ();
		}
	}
}
