using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class LoadMainMenuAfterOutro : MonoBehaviour {


	bool CanPress = false;

	// Use this for initialization
	void Start () {
		StartCoroutine (LoadMainMenu());
	}

	/// <summary>
	/// Any key loads the Labirinth scene only after this three-second delay has elapsed.
	/// </summary>
	IEnumerator LoadMainMenu()
	{
		yield return new WaitForSeconds (3f);
		CanPress = true;
	}
	
	// Update is called once per frame
	void Update () {
		if(CanPress){
			if(Input.anyKey)
				SceneManager.LoadScene ("Labirinth");
		}
	}
}
