/*
 * Resets saved game data to defaults when a Player-tagged collider enters this trigger or
 * ClearData is called.
 */
using UnityEngine;

public class Clear_Progress : MonoBehaviour {


	// Use this for initialization
	void Start () {
		
	}
	
	public void ClearData () {
		
		GameData_Saver.Instance.SaveDefault ();
		
	}

	private void OnTriggerEnter(Collider other)
	{
		if(other.CompareTag("Player")){
			ClearData ();
		}
	}

	void Update () {
		
	}
}
