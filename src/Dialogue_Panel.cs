/*
 * Shows a dialogue as a series of pages and blocks player input until the last page is dismissed.
 * The pages come from one string split on '|'. Pressing "Activate" or calling NextDialogue steps
 * through them.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Dialogue_Panel : MonoBehaviour
{



    public static Dialogue_Panel Instance;

    public List<string> DialogueStrings;
    private int Iterator;

    private Text ThisText;

    private int MaxIterator;

    // Use this for initialization
    void Start()
    {
        ThisText = GetComponentInChildren<Text>();

        // Other scripts reach the panel through Instance, so it is null until this Start has run.
        Instance = this;

        ClosePanel();
    }



    public void ShowPanel()
    {

        GetComponent<CanvasGroup>().alpha = 1;
        GetComponent<CanvasGroup>().interactable = true;
        GetComponent<CanvasGroup>().blocksRaycasts = true;
    }


    public void ClosePanel()
    {
        GetComponent<CanvasGroup>().alpha = 0;
        GetComponent<CanvasGroup>().interactable = false;
        GetComponent<CanvasGroup>().blocksRaycasts = false;
    }

    public void SetText(string DialogueText)
    {
        ShowPanel();
        GameObject.FindGameObjectWithTag("Player").GetComponent<Player_Movement>().DisableInput();

        Iterator = 0;

        DialogueStrings.Clear();

        string[] DialogueStringsInactive = DialogueText.Split('|');
        // "A|B|C" gives MaxIterator 3: the first page is shown here, two presses show B and C, and
        // a third press closes the panel.
        MaxIterator = DialogueStringsInactive.Length;





        DialogueStrings = new List<string>(DialogueStringsInactive);


        ThisText.text = DialogueStrings[Iterator];
    }





    // Update is called once per frame
    void Update()
    {


        if (Input.GetButtonDown("Activate"))
        {
            NextDialogue();
        }

    }
    public void NextDialogue()
    {
        // The alpha check makes "Activate" presses do nothing while the panel is hidden.
        if (GetComponent<CanvasGroup>().alpha > 0)
        {
            if (Iterator < MaxIterator - 1)
            {
                Iterator++;

                ThisText.text = DialogueStrings[Iterator];

            }
            else
            {
                // Input is restored only here, after the last page; SetText disabled it.
                Player_Movement.UserInput = true;
                ClosePanel();
            }

        }
    }
}
