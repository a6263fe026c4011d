/*
 * Every two seconds, unless the player is under a roof, turns RainCamera on when the player is
 * within 115 units of this object and off otherwise; RainZone triggers set UnderRoof.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RainMaster : MonoBehaviour
{
    public static RainMaster instance;
    public bool UnderRoof;
    public GameObject RainCamera;

    void Start()
    {
        instance = this;
        StartCoroutine(StartCheck());
    }
    private IEnumerator StartCheck()
    {
        while (true)
        {
            yield return new WaitForSeconds(2);
            if (!UnderRoof)
            {
                // Player_Movement.instance must exist by the first check, two seconds after Start.
                if(Vector3.Distance(Player_Movement.instance.transform.position, transform.position) < 115)
                {
                    RainCamera.SetActive(true);
                }
                else
                {
                    RainCamera.SetActive(false);
                }
            }
        }
    }
}
