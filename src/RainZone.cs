/*
 * Shelter trigger: while the player is inside, RainCamera is off and RainMaster's distance check
 * is paused through UnderRoof; leaving restores both.
 */
using UnityEngine;

public class RainZone : MonoBehaviour
{
    public GameObject RainCamera;
    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            RainCamera.SetActive(false);
            RainMaster.instance.UnderRoof = true;
        }
    }
    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            RainMaster.instance.UnderRoof = false;
            RainCamera.SetActive(true);
        }
    }

}
