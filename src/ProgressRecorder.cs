/*
 * When the player enters, sets the progress slot at ProgressIndex to 1, then calls EnableTV_Guys
 * on the TV manager.
 */
using UnityEngine;

public class ProgressRecorder : MonoBehaviour {

	public int ProgressIndex;


	void OnTriggerEnter (Collider other) {
		if (other.CompareTag ("Player")) {
			GameData_Saver.Instance.LocalProgressData.GameProgress [ProgressIndex] = 1;
			TV_MainManager.instance.EnableTV_Guys ();
		}
	}
}
