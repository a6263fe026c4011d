/*
 * Sets a Text to the English string when the language setting is 0 and to the Russian string
 * otherwise. With InUpdate it re-applies every frame, so it follows language changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class Localization_Text : MonoBehaviour {


	public bool InUpdate;
	public string EngString;
	public string RuString;

	private Text ThisText;
	// Use this for initialization
	void Start () {
		ThisText = GetComponent<Text> ();
		if (Data_PersistenceChecker.LanguageController == 0)
			ThisText.text = EngString;
		else
			ThisText.text = RuString;
	}
	
	// Update is called once per frame
	void Update () {
		if (InUpdate) {
			if (Data_PersistenceChecker.LanguageController == 0)
				ThisText.text = EngString;
			else
				ThisText.text = RuString;
		}
	}
}
