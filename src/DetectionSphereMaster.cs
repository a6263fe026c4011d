/*
 * Base trigger volume that filters contacts to the Player tag and forwards entering and leaving to
 * the virtual PlayerTouched and PlayerExit hooks, which subclasses override along with Awake and
 * Start.
 */
using UnityEngine;

public class DetectionSphereMaster : MonoBehaviour
{



    protected virtual void Awake()
    {
        
    }
    protected virtual void Start()
    {

    }
    protected virtual void PlayerTouched()
    {
        
    }
    protected virtual void PlayerExit()
    {

    }
    private void OnTriggerEnter(Collider other)
    {
        if(other.CompareTag("Player"))
        {
            PlayerTouched();
        }
    }
    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            PlayerExit();
        }
    }
    private void Update()
    {
        
    }
}
