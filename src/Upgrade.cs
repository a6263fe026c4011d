/*
 * A pickup that records a robot upgrade in the progress data. Start hides it if its RobotUpgrade
 * slot is already 1. Activating it marks the slot, asks Robot_Determinant to check for new
 * upgrades and hides its mesh, collider and sprite. It also raises its child virtual camera's
 * priority to 11 for 3 s.
 */
using UnityEngine;
using Cinemachine;

public class Upgrade : Activatable_Object
{
    public UpgradeType ThisType;

    public int UpgradeIndex;

    CinemachineVirtualCamera Cam;

    void Start()
    {
        Cam = GetComponentInChildren<CinemachineVirtualCamera>();

        Check();
    }

    public void Check()
    {
        if (GameData_Saver.Instance.LocalProgressData.RobotUpgrade[UpgradeIndex] == 1) gameObject.SetActive(false);
    }


    public override void ActivateObject()
    {
        base.ActivateObject();
        if (Cam != null) Cam.m_Priority = 11;




        GameData_Saver.Instance.LocalProgressData.RobotUpgrade[UpgradeIndex] = 1;


        Robot_Determinant.Instance.CheckForNewUpgrades();


        Invoke("ReturnCamera", 3);

        GetComponent<MeshRenderer>().enabled = false;
        GetComponent<SphereCollider>().enabled = false;
        GetComponentInChildren<SpriteRenderer>().enabled = false;



    }

    public void ReturnCamera()
    {
        if (Cam != null) Cam.m_Priority = 0;
    }

}
