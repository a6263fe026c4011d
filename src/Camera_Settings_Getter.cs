using UnityEngine;
using UnityEngine.PostProcessing;
using UnityStandardAssets.Cameras;
using UnityEngine.SceneManagement;

public class Camera_Settings_Getter : MonoBehaviour
{

    private PostProcessingProfile Profile;
    private FreeLookCam M_Cam;

    /// <summary>
    /// Apply subscribes to the static event here and in OnEnable and unsubscribes in OnDisable, so
    /// only a disabled camera receives no settings changes.
    /// </summary>
    private void Awake()
    {
        Profile = GetComponent<PostProcessingBehaviour>().profile;

        // M_Cam stays null when no object tagged "Camera" exists. The scene-name check in Apply
        // skips it in the menu scene.
        if (GameObject.FindGameObjectWithTag("Camera") != null)
            M_Cam = GameObject.FindGameObjectWithTag("Camera").GetComponent<FreeLookCam>();

        Settings.SettingsEvent += Apply;
    }



    public void Apply()
    {
        Profile.ambientOcclusion.enabled = PlayerPrefs.GetInt("SSAO") == 1;

        Profile.motionBlur.enabled = PlayerPrefs.GetInt("MotionBlur") == 1;

        Profile.depthOfField.enabled = PlayerPrefs.GetInt("DOF") == 1;

        GetComponent<PostProcessingBehaviour>().profile = Profile;




        if (GetComponent<VolumetricLightRenderer>() != null)
            GetComponent<VolumetricLightRenderer>().enabled = PlayerPrefs.GetInt("VolumetricLight") == 1;

        if (SceneManager.GetActiveScene().name != "Main_Menu")
        {
            // Only the stored values 1 and 0 change the inversion. Any other value keeps the
            // current one.
            if (PlayerPrefs.GetInt("Invert") == 1)
            {
                M_Cam.InvertParametr = -1;
            }
            else if (PlayerPrefs.GetInt("Invert") == 0)
            {
                M_Cam.InvertParametr = 1;
            }

            // A missing "CamSpeed" key reads as 0.
            M_Cam.m_TurnSpeed = PlayerPrefs.GetFloat("CamSpeed");
        }
       
    }






    void OnEnable()
    {
        // Awake's subscription is taken off first, so Apply is subscribed once.
        Settings.SettingsEvent -= Apply;
        Settings.SettingsEvent += Apply;
    }

    void OnDisable()
    {
        Settings.SettingsEvent -= Apply;
    }




    void Update()
    {

    }
}
