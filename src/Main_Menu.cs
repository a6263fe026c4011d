using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Audio;


/// <summary>
/// Drives the main menu and the in-game pause menu. Start selects the first button and shows
/// Continue when a save exists past the intro. The "Menu" button toggles pause, which slows time,
/// mutes FX, frees the cursor and blocks player input; closing restores all of these. Other buttons
/// load the last chapter through the interloading scene, start a new game, return to the main menu,
/// reset progress while keeping graphics and language settings, or quit.
/// </summary>
public class Main_Menu : MonoBehaviour
{

    public Animator SettingsGroup;

    public Animator BlackScreen;


    AsyncOperation Async;
    string sceneNametoLoad;

    bool PauseMenu;
    public bool InBench;
    public static Main_Menu instance;

    public Button ContinueButton;


    public GameObject FirstButtonToSelect;

    EventSystem Sys;

    public AudioMixer Main_mixer;




    public void Start()
    {      
        instance = this;

        Sys = GameObject.FindGameObjectWithTag("EventSystem").GetComponent<EventSystem>();
        FirstButtonToSelect.GetComponent<Button>().Select();

        // The canvas group starts non-interactable. OpenPauseMenu turns it on, and ClosePauseMenu
        // turns it off again.
        if (GetComponent<CanvasGroup>() != null)
            GetComponent<CanvasGroup>().interactable = false;

        if (SceneManager.GetActiveScene().name == "Main_Menu")
        {

            // A saved location other than "Intro" counts as progress worth continuing, so Continue
            // is shown.
            if (GameData_Saver.Instance.LocalProgressData.Location != "Intro")
            {
                ContinueButton.gameObject.SetActive(true);
            }
            else
            {
                ContinueButton.gameObject.SetActive(false);
            }            
        }



    }

    public void OpenSettings()
    {
        // The settings panel's "Open" bool is flipped, so the same button both opens and closes
        // it.
        if (SettingsGroup.GetBool("Open"))
        {

            SettingsGroup.SetBool("Open", false);
        }

        else
        {
            SettingsGroup.SetBool("Open", true);
        }
    }

    public void LoadLastChapter()
    {
        BlackScreen.Play("BlackScreen");

        StartCoroutine(LoadAsync());
        // LoadAsync has already run up to its yield and set activation to false. This line sets it
        // back to true, so the interloading scene activates as soon as it has loaded.
        Async.allowSceneActivation = true;
    }

    IEnumerator LoadAsync()
    {
        Async = SceneManager.LoadSceneAsync("InterloadingScene");
        Async.allowSceneActivation = false;
        yield return Async;
    }

    public void NewGame()
    {
        SceneManager.LoadScene("Intro");
    }


    private void Update()
    {

        // Pause cannot be toggled while InBench is true.
        if (Input.GetButtonDown("Menu") && InBench == false)
        {

            if (PauseMenu != true)
                OpenPauseMenu();

            else
            ClosePauseMenu();

        }
    }



    private void OpenPauseMenu()
    {
        GetComponentInParent<Canvas_Director>().FlegmaHazardInPause();
        Camera_Follow.ShowCursor();
        PauseMenu = true;
        Player_Movement.UserInput = false;
        // Time is slowed to 0.01 rather than stopped.
        Time.timeScale = 0.01f;
        // Lowers the "FX" mixer group by 50 dB. ClosePauseMenu clears it and sets the saved
        // FXVolume again.
        Main_mixer.SetFloat("FX", -50f);
        Camera_Follow.instance.MainMenu();

        GetComponent<CanvasGroup>().alpha = 1;
        GetComponent<CanvasGroup>().interactable = true;
        GetComponent<CanvasGroup>().blocksRaycasts = true;

        // The first button is selected one frame after the canvas group becomes interactable.
        StartCoroutine(WaitForFrame());
        
    }

    IEnumerator WaitForFrame()
    {
        yield return null;
        Sys.SetSelectedGameObject(FirstButtonToSelect.gameObject);
        FirstButtonToSelect.GetComponent<Button>().Select();

    }


    public void ClosePauseMenu()
    {
        Player_Movement.UserInput = true;
        Camera_Follow.CloseCursor();
        PauseMenu = false;
        Time.timeScale = 1;
        Main_mixer.ClearFloat("FX");
        // The saved FXVolume is read as an integer and used as the FX level.
        Main_mixer.SetFloat("FX", PlayerPrefs.GetInt("FXVolume"));
        Camera_Follow.instance.ExitMainMenu();


        GetComponentInParent<Canvas_Director>().FlegmaHazardClose();

        GetComponent<CanvasGroup>().alpha = 0;
        GetComponent<CanvasGroup>().interactable = false;
        GetComponent<CanvasGroup>().blocksRaycasts = false;
    }

    public void GoToMainMenu()
    {
        // The object database is destroyed before the main menu scene loads.
        Objects_Database.Instance.DestroyThisBase();
        SceneManager.LoadScene("Main_Menu");
    }


    public void ClearData()
    {
        // These six settings are read before SaveDefault and written back afterwards, so a
        // progress reset keeps quality, language and effect choices.
        int graphics = PlayerPrefs.GetInt("UnityGraphicsQuality");
        string localization = PlayerPrefs.GetString("localization");
        int ssao = PlayerPrefs.GetInt("SSAO");
        int mb = PlayerPrefs.GetInt("MotionBlur");
        int lightshaft = PlayerPrefs.GetInt("VolumetricLight");
        int DOF = PlayerPrefs.GetInt("DOF");

        GameData_Saver.Instance.SaveDefault();

        PlayerPrefs.SetInt("UnityGraphicsQuality", graphics);
        PlayerPrefs.SetString("localization", localization);
        PlayerPrefs.SetInt("SSAO", ssao);
        PlayerPrefs.SetInt("MotionBlur", mb);
        PlayerPrefs.SetInt("VolumetricLight", lightshaft);
        PlayerPrefs.SetInt("DOF", DOF);


    }


    public void Exit()
    {
        Application.Quit();
    }

}
