using UnityEngine;
using UnityEngine.Playables;

public class CursceneSkipper : MonoBehaviour {

	PlayableDirector CutscenesCore;
	
	// Use this for initialization
	void Start () {
		CutscenesCore = GetComponent<PlayableDirector> ();

	}
	
	// Update is called once per frame
	void Update () {
		if (Input.anyKeyDown && CutscenesCore.state == PlayState.Playing) {
			if (Canvas_Director.CanSkipScene) {
				// Seeks to 100 s before stopping; until skipping is allowed, a key press only
				// shows the prompt.
				CutscenesCore.time = 100.0f;
				CutscenesCore.Stop ();
			} else {
				Canvas_Director.instance.ShowCanSkipScene ();
			}
		}
	}
}
