/*
 * Exposes the last-awakened instance statically; PlayCutscene activates the cutscene object at a
 * given array index and sets Playing.
 */
using UnityEngine;
using UnityEngine.UI;

public class CINEMA_DIRECTOR : MonoBehaviour {

	public GameObject[] AllCutscenes;

	public bool Playing;

	public static CINEMA_DIRECTOR instance;

	// Use this for initialization
	void Awake () {
		instance = this;
	}

	public void PlayCutscene(int Index)
	{
		
		AllCutscenes [Index].SetActive (true);
		Playing = true;
	}
}
