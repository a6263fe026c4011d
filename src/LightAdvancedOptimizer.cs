/*
 * Turns the light on when it becomes visible and off when it becomes invisible, unless it is
 * within 30 units of the virtual camera.
 */
using UnityEngine;

public class LightAdvancedOptimizer : MonoBehaviour {

	Light LightS;

	// Use this for initialization
	void OnEnable () {
		LightS = GetComponent <Light> ();
	}

	void OnBecameVisible () {
		LightS.enabled = true;
	}

	void OnBecameInvisible () {
		if (Vector3.Distance(transform.position, StaticVirtualCameraPosition.instance.ReturnCurrentPos()) > 30.0f)
			LightS.enabled = false;
	}
}
