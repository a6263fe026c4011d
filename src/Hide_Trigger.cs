/*
 * Hides the player while it stays in the trigger and unhides it on exit. The Hidden flag makes
 * HideNow run once per stay, even though OnTriggerStay fires every physics step.
 */
using UnityEngine;

public class Hide_Trigger : MonoBehaviour
{


    private bool Hidden;

   
    private void OnTriggerStay(Collider other)
    {
        // This print runs for any collider staying in the trigger, not only the player.
        print("HIDE");
        if (other.CompareTag("Player"))
        {
            if (Hidden == false)
            {
                Hidden = true;
                Player_Movement.HideNow();
            }
        
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            if (Hidden)
            {
                Hidden = false;
                Player_Movement.UnHideNow();
            }        
        }
    }


}
