/*
 * Tracks whether a controller is present by checking Unity's joystick name list every two
 * real-time seconds. Awake resets the time scale to 1 and assumes a joystick until the first
 * check, and each check restarts itself. CheckJoystick, by contrast, only counts the entries.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Input_Determinant : MonoBehaviour
{
    public static Input_Determinant instance;
    public bool JoystickConnected;
    private void Awake()
    {
        instance = this;
        Time.timeScale = 1;
        StartCoroutine(DelayCheck());
        JoystickConnected = true;
    }
    IEnumerator DelayCheck()
    {
        yield return new WaitForSecondsRealtime(2);
        if (Input.GetJoystickNames().Length>0)
        {
            // Only the first name decides the result: both branches jump i past the end, so an
            // empty first entry reports no joystick.
            for (int i =0; i<Input.GetJoystickNames().Length; i++)
            {
                if (!string.IsNullOrEmpty(Input.GetJoystickNames()[i]))
                {
                    Debug.Log("Joystick Connected");
                    i = Input.GetJoystickNames().Length;
                    JoystickConnected = true;
                }
                else
                {
                    Debug.Log("Joystick Disconnected");
                    i = Input.GetJoystickNames().Length;
                    JoystickConnected = false;
                }
            }
        }
        else
        {
            JoystickConnected = false;
        }        
        StopAllCoroutines();
        StartCoroutine(DelayCheck());
    }
    public static bool CheckJoystick()
    {
        return Input.GetJoystickNames().Length > 0;
    }
}
