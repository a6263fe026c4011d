/*
 * Puts any Player-tagged collider that enters this trigger into ragdoll through its
 * Player_Movement component.
 */
using UnityEngine;

public class Hazard : MonoBehaviour
{
    void Start()
    {

    }

    void Update()
    {

    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            other.GetComponent<Player_Movement>().GoRagdollNow();
        }
    }
}
