using UnityEngine;

public class Cutscene_Trigger : MonoBehaviour {

	public string CutsceneID;

	public int IndexInManager;

	public BoxCollider Collider;

	// Use this for initialization
	void Awake () {
		// The collider is enabled only when a saved key exists and is not 1; a new key leaves it
		// as set.
		if (PlayerPrefs.HasKey (CutsceneID)) {
			if (PlayerPrefs.GetInt (CutsceneID) == 1) {
				this.gameObject.SetActive (false);
			} else {
				Collider.enabled = true;
			}
		} 

		else{
			PlayerPrefs.SetInt (CutsceneID, 0);
		}

	}

	void OnTriggerEnter (Collider other) {
		if (other.CompareTag ("Player")) {
			CINEMA_DIRECTOR.instance.PlayCutscene (IndexInManager);
			print ("FACK");

			PlayerPrefs.SetInt (CutsceneID, 1);
			// Played once: a later entry in this session plays nothing.
			Collider.enabled = false;
		}
	}
}
