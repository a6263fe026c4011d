/*
 * Kills a player who stays in this trigger for three seconds. Entering schedules DiePlayer and
 * starts two sounds, unless the robot is acid immune; leaving cancels the pending call and stops
 * only the first sound.
 */
using UnityEngine;

public class AcidPuddle : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }
    public void DiePlayer()
    {
        Player_Movement.instance.GoRagdollNow();
    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            if (Robot_Determinant.Instance.AcidImmune == false)
            {
                Invoke("DiePlayer", 3);
                GetComponent<AudioSource>().Play();
                GetComponents<AudioSource>()[1].Play();
            }
        }
    }
    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            CancelInvoke("DiePlayer");
            GetComponent<AudioSource>().Stop();
        }
    }
}
