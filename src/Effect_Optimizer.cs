/*
 * Toggles a light or a particle emission by distance from the virtual camera. A light takes
 * priority, because a particle system is only cached when no Light exists. A coroutine rechecks
 * every 2 to 3.5 seconds, and the visibility callbacks also switch particles.
 */
using UnityEngine;
using System.Collections;

public class Effect_Optimizer : MonoBehaviour {

	Light LightS;

	ParticleSystem Partic;
	/// <summary>
	/// The emission module is cached so that enabling or disabling it writes through to the
	/// particle system.
	/// </summary>
	ParticleSystem.EmissionModule ParticleEmiss;

	void Start () {
		StartCoroutine (CheckFarEffects ());
		if (GetComponent<Light> () != null)
			LightS = GetComponent<Light> ();
		else if (GetComponent<ParticleSystem> () != null) {
			Partic = GetComponent<ParticleSystem> ();
			ParticleEmiss = Partic.emission;
		}
	}

	IEnumerator CheckFarEffects(){
		yield return new WaitForSeconds (UnityEngine.Random.Range(2.0f,3.5f));
		if (LightS != null) {
			if (Vector3.Distance (transform.position, StaticVirtualCameraPosition.instance.ReturnCurrentPos ()) > 70.0f)
				 
					LightS.enabled = false;
			else
				
					LightS.enabled = true;
			
		} else if (Partic != null) {
			if (Vector3.Distance (transform.position, StaticVirtualCameraPosition.instance.ReturnCurrentPos ()) > 50.0f)
				ParticleEmiss.enabled = false;
			else
				ParticleEmiss.enabled = true;
		}
		// The coroutine restarts itself, so checks repeat with a new random delay each time.
		StartCoroutine (CheckFarEffects ());
	}

	void OnBecameVisible() {
		if (Partic != null) {
			if (Vector3.Distance (transform.position, StaticVirtualCameraPosition.instance.ReturnCurrentPos ()) > 60.0f)
				ParticleEmiss.enabled = false;
			else
				ParticleEmiss.enabled = true;
		}
	}

	void OnBecameInvisible() {
		if (Partic != null) {
			ParticleEmiss.enabled = false;
		}
	}

}
