/*
 * Shows a localized message in typewriter style, one page at a time. ShowInfoPanel looks up the
 * text by key, splits it on '|' into pages and types the first page. The Activate button calls
 * NextDialogue to type the next page, but only while the panel's CanvasGroup is visible. One
 * coroutine adds the letters and another erases them on close, each playing its own sound from the
 * AudioSources on this object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class InfoAboutPanel : MonoBehaviour
{
    Animator ThisAnim;

    Text ThisText;

    public static InfoAboutPanel instance;

    string TempText;
    Coroutine Cora;

    AudioSource[] AudioFX;

    int Iterator, MaxIterator;


    string[] Texts;

    string NewCurrentString;

    public GameObject TipNextObj;
    private void Awake()
    {
        instance = this;

    }

    private void Start()
    {
        AudioFX = GetComponents<AudioSource>();
        ThisAnim = GetComponent<Animator>();
        ThisText = GetComponentInChildren<Text>();
    }

    public void NextDialogue()
    {
        if (GetComponent<CanvasGroup>().alpha > 0)
        {
            // With three pages, Iterator goes 0 to 1 to 2; a press on the last page only sets
            // NoDialogues.
            if (Iterator < MaxIterator - 1)
            {
                ThisAnim.SetTrigger("Pulse");
                Iterator++;

                if (gameObject.activeSelf)
                {
                    if (Cora != null)
                        StopCoroutine(Cora);
                }
                NewCurrentString = Texts[Iterator];
                Cora = StartCoroutine(AddLetters());
            }
            else
            {
                ThisAnim.SetBool("NoDialogues", true);
            }
        }
        else return;
    }

    private void Update()
    {
        if (Input.GetButtonDown("Activate"))
        {
            NextDialogue();
        }
    }

    public void ShowInfoPanel(string MessageID)
    {
        TempText = MonoSingleton<LocalizationService>.Instance.GetTextByKey(MessageID);

        Iterator = 0;
        // For "A|B|C", Texts holds three pages and MaxIterator is 3, so the next-page hint shows.
        // A text with no '|' is a single page and hides the hint.
        Texts = TempText.Split(new char[] { '|' });
        MaxIterator = Texts.Length;

        NewCurrentString = Texts[Iterator];
        if (MaxIterator > 1)
        {
            TipNextObj.SetActive(true);
            ThisAnim.SetBool("NoDialogues", false);
        }
        else
        {
            TipNextObj.SetActive(false);
        }

        ThisAnim.SetBool("Open", true);

        // Stops the typing of an earlier message so that two coroutines don't write to the same
        // Text.
        if (Cora != null)
            StopCoroutine(Cora);
        Cora = StartCoroutine(AddLetters());

        // The panel closes by itself after 60 seconds unless closed sooner, which cancels this
        // timer; a new message starts its own timer in place of the earlier one.
        CancelInvoke("CloseInfoPanel");
        Invoke("CloseInfoPanel",60);
    }




    IEnumerator AddLetters()
    {
        ThisText.text = string.Empty;

        int LettersCount, LetterCounter;

        LettersCount = NewCurrentString.Length;
        LetterCounter = 0;

        // Sound 0 plays for the whole typing and stops once every letter is on screen, at one
        // letter per 0.02 s.
        AudioFX[0].Play();

        while (LetterCounter < LettersCount)
        {
            yield return new WaitForSeconds(0.02f);

            ThisText.text += NewCurrentString[LetterCounter];
            LetterCounter++;
        }
        AudioFX[0].Stop();



    }

    IEnumerator MinusLetters()
    {


        if (AudioFX.Length > 0)
        {
            AudioFX[0].Stop();
            AudioFX[1].Play();
        }

        // Erases from the end, one character per 0.01 s, until one or no character is left, with
        // sound 1 playing.
        while (ThisText.text.Length > 1)
        {

            yield return new WaitForSeconds(0.01f);
            if(ThisText.text.Length>0)
            ThisText.text = ThisText.text.Remove(ThisText.text.Length - 1);
        }

        AudioFX[1].Stop();
    }


    public void CloseInfoPanel()
    {
        CancelInvoke("CloseInfoPanel");
        // Nothing happens while the panel object is inactive, since a coroutine cannot be started
        // on an inactive GameObject.
        if (gameObject.activeSelf)
        {
            if (Cora != null)
                StopCoroutine(Cora);
            StartCoroutine(MinusLetters());

            ThisAnim.SetBool("Open", false);
        }

    }
}
