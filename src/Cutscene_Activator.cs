/*
 * Plays a cutscene once when the player enters the trigger. It records this in PlayerPrefs under
 * ID_Prefs, so a later scene load deactivates this object. While the cutscene plays it may disable
 * player input, and it schedules the input's return.
 */
using UnityEngine;
using UnityEngine.Timeline;

public class Cutscene_Activator : MonoBehaviour {

	public string ID_Prefs;

	public bool Played;

	public GameObject CutsceneObject;

	public bool NeedDisableInput;

	// Use this for initialization
	void Start () {

		Check ();

	}

	public void Check()
	{
		if (PlayerPrefs.HasKey (ID_Prefs)) {
			if (PlayerPrefs.GetInt (ID_Prefs) == 1) {
				this.gameObject.SetActive (false);
			}
		} else {
			PlayerPrefs.SetInt (ID_Prefs, 0);
		}
	}

	void OnTriggerEnter (Collider other) {
		if (other.CompareTag ("Player") && Played == false) {
			Canvas_Director.instance.DisableAllCanvasOnCutscene ();
			if (NeedDisableInput) {
				Player_Movement.instance.DisableInput ();
			}
			Played = true;
			PlayerPrefs.SetInt (ID_Prefs, 1);
			CutsceneObject.gameObject.SetActive (true);
			// Input returns one second before the timeline asset's duration ends, so a 10-second
			// cutscene restores it after 9 seconds.
			Invoke ("ReturnInput", (float)CutsceneObject.GetComponent<UnityEngine.Playables.PlayableDirector> ().playableAsset.duration - 1);

			if (ID_Prefs == "Himinn_Cutscene1") {
				GameData_Saver.Instance.LocalProgressData.Location = "Himinn";
			}
		}
	}

	public void ReturnInput()
	{
		Player_Movement.instance.EnableInputPlayer ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
