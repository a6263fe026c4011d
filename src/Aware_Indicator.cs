using UnityEngine;

public class Aware_Indicator : MonoBehaviour {

	Animator ThisAnim;


	AudioSource Fx;

	// Use this for initialization
	void Awake () {
		ThisAnim = GetComponent<Animator> ();
		Fx = GetComponent<AudioSource> ();
	}

	/// <summary>
	/// Needs both an Animator and an AudioSource on this object, fetched in Awake.
	/// </summary>
	public void ShowAware()
	{
		ThisAnim.SetTrigger ("Aware");
		Fx.Play ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
