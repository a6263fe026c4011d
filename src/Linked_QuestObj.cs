/*
 * Reports whether the linked Quest_Object is activated. When it is not and Cam is set, Cam's
 * priority goes to 10 for five seconds.
 */
using UnityEngine;
using Cinemachine;

public class Linked_QuestObj : MonoBehaviour
{
    public Quest_Object Object;
    public CinemachineVirtualCamera Cam;

    void Start()
    {

    }

    public bool CheckQuest()
    {
        if(Cam != null && !Object.Activated)
        {
            Cam.Priority = 10;
            Invoke("ReturnCamPriority", 5);
        }
        return Object.Activated;
    }

    void ReturnCamPriority()
    {
        Cam.Priority = 1;
    }
}
