/*
 * Makes this Cinemachine virtual camera take over the view while its object is active. Enabling
 * copies the main camera's post-processing profile onto it and raises its priority to 15, and
 * disabling drops it to 1. With AutoReturnAfterTime set, the object turns itself off after Time
 * seconds.
 */
using UnityEngine;
using Cinemachine;
using UnityEngine.PostProcessing;
using Cinemachine.PostFX;

public class CV_CamHelper : MonoBehaviour
{
    CinemachineVirtualCamera Cam;
    public bool AutoReturnAfterTime;
    public float Time;
    // Start is called before the first frame update
    void Start()
    {
        
    }
    public void OnEnable()
    {
        CancelInvoke("Disable");
        Cam = GetComponent<CinemachineVirtualCamera>();
        Cam.GetComponent<CinemachinePostFX>().m_Profile = Camera.main.GetComponent<PostProcessingBehaviour>().profile;
        Cam.m_Priority = 15;
        if (AutoReturnAfterTime)
        {
            Invoke("Disable", Time);
        }
    }
    public void Disable()
    {
        gameObject.SetActive(false);
    }
    public void OnDisable()
    {
        Cam.m_Priority = 1;
    }
    // Update is called once per frame
    void Update()
    {
        
    }
}
