/*
 * Fires OnTriggerEvent when a collider tagged TagToCheck enters. With ForwardDirection set, it
 * fires only if the entrant faces within 90 degrees of this object's forward.
 */
using UnityEngine;
using UnityEngine.Events;

public class UniversalTriggerEvent : MonoBehaviour {

	public string TagToCheck;

	public UnityEvent OnTriggerEvent;

	public bool ForwardDirection;
	
	void OnTriggerEnter (Collider other) {
		if (other.CompareTag (TagToCheck)) {
			if (ForwardDirection) {
				float angle = Vector3.Angle (other.transform.forward, transform.forward);
				if (Mathf.Abs (angle) < 90.0f)
					OnTriggerEvent.Invoke ();
			} else {
				OnTriggerEvent.Invoke ();
			}
		}
	}
}
