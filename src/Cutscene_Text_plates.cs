/*
 * Types out a text plate letter by letter when it is enabled, then fades it out. OnEnable takes
 * the localized string when an ID is set and the localization service exists, and otherwise the
 * Text's own content. AddLetters then appends one character per 0.1 seconds while the parent's
 * AudioSource plays, turns each '|' into a line break, and schedules FadeOutNow after Delay
 * seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Cutscene_Text_plates : MonoBehaviour
{
    public string LocalizationID;
    Text ThisText;
    string TempText;
    AudioSource AudioFX;
    CanvasGroup thisGroup;
    public float Delay;
  
    void OnEnable()
    {
        AudioFX = GetComponentInParent<AudioSource>();
        ThisText = GetComponent<Text>();
        if (LocalizationID.Length>0)
        {
            if (MonoSingleton<LocalizationService>.Instance!=null)
            {
                TempText = MonoSingleton<LocalizationService>.Instance.GetTextByKey(LocalizationID);
            }
            else
            {
                TempText = ThisText.text;
            }
        }
        else
        {
            TempText = ThisText.text;
        }       
        StartCoroutine(AddLetters());
    }
    IEnumerator AddLetters()
    {
        // TempText is captured before this point, so clearing the text here makes a re-enabled
        // plate type again from empty.
        ThisText.text = string.Empty;
        int LettersCount = TempText.Length;
        int LetterCounter = 0;
        AudioFX.Play();
        while (LetterCounter< LettersCount)
        {
            yield return new WaitForSeconds(0.1f);
            ThisText.text += TempText[LetterCounter];
            if (TempText[LetterCounter].Equals('|'))
            {
                ThisText.text = ThisText.text.Replace('|', '\n');
            }
            LetterCounter++;
        }
        AudioFX.Stop();
        Invoke("FadeOutNow", Delay);
    }
    public void FadeOutNow()
    {
        GetComponent<CanvasGroup_Manager>().FadeOut();
    }
}
