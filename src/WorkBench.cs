/*
 * Activating the bench moves the player to PlayerPosition, disables their input, turns on the
 * camera tagged UICamera and raises the bench's virtual camera. One frame later it selects the
 * configured button in the EventSystem for gamepad navigation. Escape or Stealth leaves the bench
 * while InBench is set, undoing the camera changes and clearing Activated.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using Cinemachine;



public class WorkBench : Activatable_Object
{
    public Transform PlayerPosition;

    GameObject Player;

    public CinemachineVirtualCamera V_Cam;

    bool InBench;

    EventSystem EventSys;

    [Header("For Event Sys")]
    public GameObject Button;
    // Start is called before the first frame update
    void Start()
    {

    }

    public override void ActivateObject()
    {
        base.ActivateObject();
        UseBench();
    }

    public void UseBench()
    {
        // With a joystick connected the cursor is left as it is; otherwise it is shown for mouse
        // use.
        if (Input_Determinant.CheckJoystick()) { }
        else
        {
            Camera_Follow.ShowCursor();
        }


        Main_Menu.instance.InBench = true;
        InBench = true;
        // The EventSystem and the player are looked up by tag on first use and kept for later
        // visits.
        if (EventSys == null)
        {
            EventSys = GameObject.FindGameObjectWithTag("EventSystem").GetComponent<EventSystem>();
        }
        if (Player == null)
        {
            Player = GameObject.FindGameObjectWithTag("Player");
        }

        Player.GetComponent<Player_Movement>().DisableInput();
        Player.transform.position = PlayerPosition.position;
        Player.transform.rotation = PlayerPosition.rotation;
        GameObject.FindGameObjectWithTag("UICamera").GetComponent<Camera>().enabled = true;
        V_Cam.Priority = 11;


        StartCoroutine(WaitForFrame());


    }

    public void ExitBench()
    {
        Main_Menu.instance.InBench = false;
        GameObject.FindGameObjectWithTag("UICamera").GetComponent<Camera>().enabled = false;
        V_Cam.Priority = 0;
        InBench = false;
        Activated = false;


    }

    IEnumerator WaitForFrame()
    {
        // The selection is set only after one frame has passed since the bench opened.
        yield return null;
        EventSys.SetSelectedGameObject(Button.gameObject);
        Button.GetComponent<UnityEngine.UI.Button>().Select();
    }
    // Update is called once per frame
    void Update()
    {
        base.Update();
        if ((Input.GetKeyDown(KeyCode.Escape) || Input.GetButtonDown("Stealth")) && InBench)
        {
            ExitBench();
        }
    }
}
