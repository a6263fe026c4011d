/*
 * Loads and saves the player's options through PlayerPrefs and keeps the settings widgets and the
 * audio mixer in step with them. Start reads each key, first writing a default when the key is
 * missing, then fills the toggles and sliders, pushes the volumes to the mixer and raises
 * SettingsEvent. The public Update and Save methods are widget callbacks that write the new value
 * back to PlayerPrefs. UpdateCondition and SaveCamSpeed also raise SettingsEvent.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
public class Settings : MonoBehaviour //data persistance между сценами
{

    /// <summary>
    /// The delegate is invoked from Start, UpdateCondition and SaveCamSpeed, and only when it is
    /// non-null.
    /// </summary>
    public delegate void UpdateSettings();
    public static UpdateSettings SettingsEvent;
    public Toggle SSAO;
    public Toggle MotionBlurTogle;
    public Toggle VolumetricLight;
    public Toggle DOF;

    public Slider MusicS;
    public Slider FXSlider;
    public AudioMixer MixerGroup;

    [Header("Camera Invert")]
    public Toggle CameraInvert;
    /// <summary>
    /// Holds the last slider value copied by UpdateCameraSpeed; only SaveCamSpeed writes it to
    /// PlayerPrefs.
    /// </summary>
    private float CameraSpeed;
    public Slider CamSpeed;

    /// <summary>
    /// When true, Start leaves the CameraInvert toggle and the CamSpeed slider untouched but still
    /// writes their defaults.
    /// </summary>
    public bool MainMenu;


    void Start()
    {
        // Each effect flag is stored as 1 for on; any other value means off. A missing key is
        // saved as 1 first, so effects start enabled.
        if (PlayerPrefs.HasKey("SSAO"))
        {
            if (PlayerPrefs.GetInt("SSAO") == 1)
            {
                SSAO.isOn = true;
            }
            else
            {
                SSAO.isOn = false;
            }
        }
        else
        {
            PlayerPrefs.SetInt("SSAO", 1);
            if (PlayerPrefs.GetInt("SSAO") == 1)
            {
                SSAO.isOn = true;
            }
            else
            {
                SSAO.isOn = false;
            }
        }

        if (PlayerPrefs.HasKey("MotionBlur"))
        {
            if (PlayerPrefs.GetInt("MotionBlur") == 1)
            {
                MotionBlurTogle.isOn = true;
            }
            else
            {
                MotionBlurTogle.isOn = false;
            }
        }
        else
        {
            PlayerPrefs.SetInt("MotionBlur", 1);
            if (PlayerPrefs.GetInt("MotionBlur") == 1)
            {
                MotionBlurTogle.isOn = true;
            }
            else
            {
                MotionBlurTogle.isOn = false;
            }
        }


        if (PlayerPrefs.HasKey("VolumetricLight"))
        {
            if (PlayerPrefs.GetInt("VolumetricLight") == 1)
            {
                VolumetricLight.isOn = true;
            }
            else
            {
                VolumetricLight.isOn = false;
            }
        }
        else
        {
            PlayerPrefs.SetInt("VolumetricLight", 1);
            if (PlayerPrefs.GetInt("VolumetricLight") == 1)
            {
                VolumetricLight.isOn = true;
            }
            else
            {
                VolumetricLight.isOn = false;
            }
        }


        if (PlayerPrefs.HasKey("DOF"))
        {
            if (PlayerPrefs.GetInt("DOF") == 1)
            {
                DOF.isOn = true;
            }
            else
            {
                DOF.isOn = false;
            }
        }
        else
        {
            PlayerPrefs.SetInt("DOF", 1);
            if (PlayerPrefs.GetInt("DOF") == 1)
            {
                DOF.isOn = true;
            }
            else
            {
                DOF.isOn = false;
            }
        }




        

        // Volumes default to 10. The stored int goes to the slider, and the slider's value then
        // goes to the mixer. Because Slider.value clamps to the slider's range, the mixer receives
        // the clamped number.
        if(PlayerPrefs.HasKey("MusicVolume")) //Настройка громкости в микшере и слайдерах
        {
            MusicS.value = PlayerPrefs.GetInt("MusicVolume");
            MixerGroup.SetFloat("Music", MusicS.value);
          
        }
        else
        {
            PlayerPrefs.SetInt("MusicVolume", 10);
            MusicS.value = PlayerPrefs.GetInt("MusicVolume");
            MixerGroup.SetFloat("Music", MusicS.value);
        }
        if (PlayerPrefs.HasKey("FXVolume"))
        {
            FXSlider.value = PlayerPrefs.GetInt("FXVolume");
            MixerGroup.SetFloat("FX", FXSlider.value);
        }
        else
        {
            PlayerPrefs.SetInt("FXVolume", 10);
            FXSlider.value = PlayerPrefs.GetInt("FXVolume");
            MixerGroup.SetFloat("FX", FXSlider.value);
        }

        // Invert defaults to 0 (off) and CamSpeed to 2.5, and both keys are written even when
        // MainMenu skips the widgets.
        if (PlayerPrefs.HasKey("Invert")) //Настройка значений в чеке , скорости камеры
        {
            if (!MainMenu)
            {
                if (PlayerPrefs.GetInt("Invert") == 1)
                {
                    CameraInvert.isOn = true;
                }
                else
                {
                    CameraInvert.isOn = false;
                }
            }
        }
        else
        {
            PlayerPrefs.SetInt("Invert", 0);
            if (!MainMenu)
            {
                if (PlayerPrefs.GetInt("Invert") == 1)
                {
                    CameraInvert.isOn = true;
                }
                else
                {
                    CameraInvert.isOn = false;
                }
            }
        }
            if (PlayerPrefs.HasKey("CamSpeed"))
        {
            if (!MainMenu)
            {
                CamSpeed.value = PlayerPrefs.GetFloat("CamSpeed");
            }
        }
        else
        {
            PlayerPrefs.SetFloat("CamSpeed", 2.5f);
            if (!MainMenu)
            {
                CamSpeed.value = PlayerPrefs.GetFloat("CamSpeed");
            }
            
        }
        
        // Raised once, after every key has been read or defaulted.
        if(SettingsEvent!=null)
        {
            SettingsEvent();
        }

        // On the title scene the settings Canvas is hidden after loading. Deactivating it also
        // disables this component, so OnDisable runs and clears SettingsEvent.
        if (SceneManager.GetActiveScene().name == "Main_Menu")
        {
            GetComponentInParent<Canvas>().gameObject.SetActive(false);
        }

    }
    /// <summary>
    /// Reapplies the four effect toggles from PlayerPrefs without writing defaults. A key that was
    /// never saved reads as 0 and turns its toggle off.
    /// </summary>
    public void CheckForLoad()
    {
        if (PlayerPrefs.GetInt("SSAO") == 1)
        {
            SSAO.isOn = true;
        }
        else
        {
            SSAO.isOn = false;
        }

        if (PlayerPrefs.GetInt("MotionBlur") == 1)
        {
            MotionBlurTogle.isOn = true;
        }
        else
        {
            MotionBlurTogle.isOn = false;
        }

        if (PlayerPrefs.GetInt("DOF") == 1)
        {
            DOF.isOn = true;
        }
        else
        {
            DOF.isOn = false;
        }

        if (PlayerPrefs.GetInt("VolumetricLight") == 1)
        {
            VolumetricLight.isOn = true;
        }
        else
        {
            VolumetricLight.isOn = false;
        }
    }
   

    /// <summary>
    /// The index is stored in LanguageController whatever its value. Indices 0 to 4 pick English,
    /// Russian, German, Chinese and French; any other index leaves the localization as it was.
    /// </summary>
    public void SetLanguage(int Index)
    {
        Data_PersistenceChecker.LanguageController = Index;
        if (Index == 0)
        {
            MonoSingleton<LocalizationService>.Instance.Localization = "English";
        }
        else if (Index == 1)
        {

            MonoSingleton<LocalizationService>.Instance.Localization = "Russian";
        }
        else if (Index == 2)
        {
            MonoSingleton<LocalizationService>.Instance.Localization = "German";
        }
        else if (Index == 3)
        {
            MonoSingleton<LocalizationService>.Instance.Localization = "Chinese";
        }
        if (Index == 4)
        {
            MonoSingleton<LocalizationService>.Instance.Localization = "French";
        }
    }
    /// <summary>
    /// The ID names the toggle and is not always the PlayerPrefs key: "Motion" writes MotionBlur
    /// and "VolumeLight" writes VolumetricLight. An unknown ID writes nothing, but SettingsEvent is
    /// still raised.
    /// </summary>
    public void UpdateCondition(string ID)
    {
        switch (ID)
        {
            case "SSAO":
                if (SSAO.isOn)
                {
                    PlayerPrefs.SetInt("SSAO", 1);
                }
                else
                {
                    PlayerPrefs.SetInt("SSAO", 0);
                }
                break;
            case "Motion":
                if (MotionBlurTogle.isOn)
                {
                    PlayerPrefs.SetInt("MotionBlur", 1);
                }
                else
                {
                    PlayerPrefs.SetInt("MotionBlur", 0);
                }
                break;
            case "VolumeLight":
                if (VolumetricLight.isOn)
                {
                    PlayerPrefs.SetInt("VolumetricLight", 1);
                }
                else
                {
                    PlayerPrefs.SetInt("VolumetricLight", 0);
                }
                break;
            case "DOF":
                if (DOF.isOn)
                {
                    PlayerPrefs.SetInt("DOF", 1);
                }
                else
                {
                    PlayerPrefs.SetInt("DOF", 0);
                }
                break;
            case "Invert":
                if (CameraInvert.isOn)
                {
                    PlayerPrefs.SetInt("Invert", 1);
                }
                else
                {
                    PlayerPrefs.SetInt("Invert", 0);
                }
                break;
        }
        if (SettingsEvent != null)
        {
            SettingsEvent();
        }
    }
    /// <summary>
    /// Saves the value the speed slider shows, captured again here in case the slider was not moved.
    /// </summary>
    public void SaveCamSpeed()
    {
        UpdateCameraSpeed();
        PlayerPrefs.SetFloat("CamSpeed", CameraSpeed);
        if (SettingsEvent != null)
        {
            SettingsEvent();
        }
    }
   /// <summary>
   /// The mixer gets the slider's float, while PlayerPrefs keeps it truncated to an int. A value of
   /// 7.6 plays at 7.6 now but is saved, and restored at the next Start, as 7.
   /// </summary>
   public  void UpdateMusic()
    {
        MixerGroup.SetFloat("Music", MusicS.value);
        PlayerPrefs.SetInt("MusicVolume", (int)MusicS.value);
    }

    /// <summary>
    /// Truncates the FX slider value in the same way as UpdateMusic.
    /// </summary>
    public void UpdateFX()
    {
        MixerGroup.SetFloat("FX", FXSlider.value);
        PlayerPrefs.SetInt("FXVolume", (int)FXSlider.value);
    }

    /// <summary>
    /// Only copies the slider into CameraSpeed; nothing is saved until SaveCamSpeed runs.
    /// </summary>
    public void UpdateCameraSpeed()
    {
        CameraSpeed = CamSpeed.value;
    }

    private void OnDisable()
    {
        // Because the delegate is static, disabling any one Settings instance drops the
        // subscribers for all of them.
        SettingsEvent = null;
    }
}
