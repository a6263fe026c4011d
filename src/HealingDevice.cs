using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HealingDevice : MonoBehaviour
{
    Coroutine Cora;
   Flegma_Controller FlegmCore;
    // Start is called before the first frame update
    void Start()
    {
        
    }
    /// <summary>
    /// Each entry starts a new loop in place of the earlier one, so one exit stops the healing.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            FlegmCore = other.GetComponentInChildren<Flegma_Controller>();
            if (Cora != null)
                StopCoroutine(Cora);
            Cora = StartCoroutine(StartMinusFlegma());

        
        }
    
    }
    /// <summary>
    /// Removes one contamination unit each second while the player stays inside.
    /// </summary>
    IEnumerator StartMinusFlegma()
    {
        while (true)
        {
            yield return new WaitForSeconds(1f);
            FlegmCore.MinusFlegm();
        }
    }
    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            // Stops only the loop saved in Cora.
            StopCoroutine(Cora);
        }
      
    }
}
