using UnityEngine;
using UnityEngine.SceneManagement; 

public class SceneManagerCode : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Keys 1, 2, 3 load build-index scenes 0, 1, 2; those indices must exist.
		if (Input.GetKeyDown (KeyCode.Alpha1)) {
			SceneManager.LoadScene (0);
		}
		if (Input.GetKeyDown (KeyCode.Alpha2)) {
			SceneManager.LoadScene (1);
		}
		if (Input.GetKeyDown (KeyCode.Alpha3)) {
			SceneManager.LoadScene (2);
		}
	}
}
