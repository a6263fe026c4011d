/*
 * Each frame, any key skips a playing cutscene when skipping is allowed and otherwise shows the
 * skip prompt. Once the director is paused, the canvas fades out a single time.
 */
using UnityEngine;
using UnityEngine.Playables;
using UnityStandardAssets.ImageEffects;

public class Cutscenes_Manager : MonoBehaviour {

	public int ChapterPart_Need_ToPlay;

	public PlayableDirector CutscenesCore;

	bool Showed;

	public bool AlwaysPlay;
	
	// Use this for initialization
	void Start () {
		if (!AlwaysPlay) {
			
		}
	}
	
	// Update is called once per frame
	void Update () {

		if (Input.anyKeyDown && CutscenesCore.state == PlayState.Playing) {
			if (Canvas_Director.CanSkipScene) {
				// Setting time to 100 seconds before Stop jumps past the end of any cutscene
				// shorter than that.
				CutscenesCore.time = 100.0f;
				CutscenesCore.Stop ();
				GameObject.FindGameObjectWithTag ("TipsCanvas").SetActive (false);
			} else {
				Canvas_Director.instance.ShowCanSkipScene ();
			}
		}

		if (CutscenesCore.state == PlayState.Paused && Showed == false) {
			Canvas_Director.instance.FadeOut ();
			Showed = true;
		}
	}
}
