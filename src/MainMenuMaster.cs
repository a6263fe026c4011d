/*
 * Drives a menu panel used both on the title scene and as the in-game pause menu that the "Menu"
 * button toggles. On the Main_Menu scene, Start restores the mixer volumes from PlayerPrefs and
 * shows the continue button only once saved progress has moved past the intro. Opening and closing
 * the pause menu share state through PauseMenu, Time.timeScale, Player_Movement.UserInput and the
 * "FX" mixer parameter, and each side undoes what the other sets. The settings panel is shown with
 * SetActive on the title menu and with CanvasGroup fields in the pause menu, and this menu's own
 * panel is switched the opposite way.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using UnityEngine.Audio;

//Данный скрипт управляет панелью меню, позволяя производить такие операции как загрузка новой игры, загрузка последнего сташа, закрытие игры и открытие меню
public class MainMenuMaster : MonoBehaviour {
   
    public GameObject SettingsGroup;
    public Animator BlackScreen;
    /// <summary>
    /// Assigned by LoadAsync and read by LoadLastChapter; it stays null until a load starts.
    /// </summary>
    private AsyncOperation Async;
    private string sceneNametoLoad; 
    
    public Button SettingsButton;
    /// <summary>
    /// True while the pause menu is open; Update reads it to choose between opening and closing.
    /// </summary>
    private bool PauseMenu;
    /// <summary>
    /// Set in the Inspector; it selects how OpenSettings and CloseSettings show and hide the two
    /// panels.
    /// </summary>
    public bool MainMenu;
    /// <summary>
    /// Assigned in Start, not Awake, so it is null until this object's Start has run.
    /// </summary>
    public static MainMenuMaster instance;
    public Button ContinueButton;
    public GameObject FirstButtonToSelect;
    EventSystem Sys;
    public AudioMixer Main_mixer;



    public void Start()
    {
        instance = this;
        // Found by tag; WaitForFrame uses it to set the selection when the pause menu opens.
        Sys = GameObject.FindGameObjectWithTag("EventSystem").GetComponent<EventSystem>();
        FirstButtonToSelect.GetComponent<Button>().Select();
        // A panel that has its own CanvasGroup starts non-interactable, so the pause menu takes no
        // input until OpenPauseMenu enables it.
        if (GetComponent<CanvasGroup>() != null)
        {
            GetComponent<CanvasGroup>().interactable = false;
        }
      
        if (SceneManager.GetActiveScene().name == "Main_Menu")
        {
            //Настраивает громкость супермикшера согласно сохранению
            Main_mixer.SetFloat("Music", PlayerPrefs.GetInt("MusicVolume"));
            // PlayerPrefs.GetInt returns 0 for a key that was never saved, so on a first run both
            // parameters get 0 unless the else branch below overwrites them with 10.
            Main_mixer.SetFloat("FX", PlayerPrefs.GetInt("FXVolume"));

            if (GameData_Saver.Instance.LocalProgressData.Location != "Intro")// Показывает кнопку продолжения сохранённой игры
            {
                ContinueButton.gameObject.SetActive(true);
            }
            else//Устанавливает максимальную громкость и качество графики
            {
                PlayerPrefs.SetInt("MusicVolume", 10);
                Main_mixer.SetFloat("Music", 10);
                PlayerPrefs.SetInt("FXVolume", 10);
                Main_mixer.SetFloat("FX", 10);
                QualitySettings.SetQualityLevel(5);
                ContinueButton.gameObject.SetActive(false);
            }
        }
    }
    /// <summary>
    /// On the title menu the settings panel is switched with SetActive, and the nearest CanvasGroup
    /// on this object or an ancestor is hidden. In the pause menu the panel stays active, only its
    /// CanvasGroup fields change, and this object's own CanvasGroup is hidden. CloseSettings
    /// mirrors each step.
    /// </summary>
    public void OpenSettings()
    {
        if (!MainMenu)
        {
            SettingsGroup.GetComponent<CanvasGroup>().alpha = 1f;
            SettingsGroup.GetComponent<CanvasGroup>().interactable = true;
            SettingsGroup.GetComponent<CanvasGroup>().blocksRaycasts = true;
        }
        else
        {
            SettingsGroup.SetActive(true);
        }
      
        if (MainMenu)
        {
            GetComponentInParent<CanvasGroup>().alpha = 0f;
            GetComponentInParent<CanvasGroup>().interactable = false;
            GetComponentInParent<CanvasGroup>().blocksRaycasts = false;
        }
        else
        {
            GetComponent<CanvasGroup>().alpha = 0f;
            GetComponent<CanvasGroup>().interactable = false;
            GetComponent<CanvasGroup>().blocksRaycasts = false;
        }
    }
    public void CloseSettings()
    {
        // Selection returns to the settings button first, so keyboard or gamepad navigation still
        // has a focused control after the panel closes.
        SettingsButton.Select();
        if (!MainMenu)
        {
            SettingsGroup.GetComponent<CanvasGroup>().alpha = 0f;
            SettingsGroup.GetComponent<CanvasGroup>().interactable = false;
            SettingsGroup.GetComponent<CanvasGroup>().blocksRaycasts = false;
        }
        else
        {
            SettingsGroup.SetActive(false);
        }
      
        if (MainMenu)
        {
            GetComponentInParent<CanvasGroup>().alpha = 1f;
            GetComponentInParent<CanvasGroup>().interactable = true;
            GetComponentInParent<CanvasGroup>().blocksRaycasts = true;
        }
        else
        {
            GetComponent<CanvasGroup>().alpha = 1f;
            GetComponent<CanvasGroup>().interactable = true;
            GetComponent<CanvasGroup>().blocksRaycasts = true;
        }
    }

    public void LoadLastChapter()
    {
      
        BlackScreen.Play("BlackScreen");
        StartCoroutine(LoadAsync());
        // StartCoroutine runs LoadAsync synchronously up to its first yield. Async is therefore
        // already assigned, with activation held off, when this line allows the scene to activate.
        Async.allowSceneActivation = true;
    }




    private IEnumerator LoadAsync()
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
        if (Input.GetButtonDown("Menu"))//Открытие меню паузы
        {
            if (!PauseMenu)
            {
                OpenPauseMenu();
            }
            else
            {
                // CloseSettings makes this panel's CanvasGroup visible again, and ClosePauseMenu
                // then hides it. This order leaves both the menu and the settings group hidden.
                CloseSettings();
                ClosePauseMenu();
            }
        }
    }

    private void OpenPauseMenu()
    {
        
        if (Input_Determinant.instance.JoystickConnected)
        {
            Camera_Follow.CloseCursor();
        }
        else
        {
            Camera_Follow.ShowCursor();
        }
        
        GetComponentInParent<Canvas_Director>().FlegmaHazardInPause();

        PauseMenu = true;
        Player_Movement.UserInput = false;
        // Scaled time is slowed to one hundredth; ClosePauseMenu sets it back to 1.
        Time.timeScale = 0.01f;

        // This pause value is dropped by ClearFloat on close, and FX is set back to the saved
        // FXVolume.
        Main_mixer.SetFloat("FX", -50); // Изменяет громкость звука на паузе
        Camera_Follow.instance.MainMenu();//Активация затемнения

        GetComponent<CanvasGroup>().alpha = 1f;
        GetComponent<CanvasGroup>().interactable = true;
        GetComponent<CanvasGroup>().blocksRaycasts = true;
        // The selection is made one frame later, after the CanvasGroup has been made interactable.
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
        // On resume the cursor is hidden whatever input device is in use.
        Camera_Follow.CloseCursor();
        PauseMenu = false;
        Time.timeScale = 1;

        Main_mixer.ClearFloat("FX");
        Main_mixer.SetFloat("FX", PlayerPrefs.GetInt("FXVolume"));
        Camera_Follow.instance.ExitMainMenu();

        GetComponentInParent<Canvas_Director>().FlegmaHazardClose();

        GetComponent<CanvasGroup>().alpha = 0f;
        GetComponent<CanvasGroup>().interactable = false;
        GetComponent<CanvasGroup>().blocksRaycasts = false;
    }

    public void GoToMainMenu()
    {
        
        Objects_Database.Instance.DestroyThisBase();
        SceneManager.LoadScene("Main_Menu");


    }

    /// <summary>
    /// Reads eight settings keys into locals, calls SaveDefault, then writes them back. Whatever
    /// SaveDefault does to these keys, they end with their earlier values. MusicVolume and FXVolume
    /// are not among them. A key that was never saved reads as its default and is written back, so
    /// all eight keys exist after this call.
    /// </summary>
    public void ClearData()
    {
        int Invertvalue = PlayerPrefs.GetInt("Invert");
        float CamSpeedValue = PlayerPrefs.GetFloat("CamSpeed");
        int GraphicsLevel = PlayerPrefs.GetInt("UnityGraphicsQuality");
        string Language = PlayerPrefs.GetString("localization");
        int SSAO = PlayerPrefs.GetInt("SSAO");
        int Motion = PlayerPrefs.GetInt("MotionBlur");
        int VolumetricLight = PlayerPrefs.GetInt("VolumetricLight");
        int DOF = PlayerPrefs.GetInt("DOF");
        GameData_Saver.Instance.SaveDefault();
        PlayerPrefs.SetInt("UnityGraphicsQuality", GraphicsLevel);
        PlayerPrefs.SetString("localization", Language);
        PlayerPrefs.SetInt("SSAO", SSAO);
        PlayerPrefs.SetInt("MotionBlur", Motion);
        PlayerPrefs.SetInt("VolumetricLight", VolumetricLight);
        PlayerPrefs.SetInt("DOF", DOF);
        PlayerPrefs.SetFloat("CamSpeed", CamSpeedValue);
        PlayerPrefs.SetInt("Invert", Invertvalue);
       


    }

    public void Exit()
    {
        Application.Quit();
    }
}
