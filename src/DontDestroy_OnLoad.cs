/*
 * Keeps this object alive across scene loads, starting from its first frame.
 */
using UnityEngine;

public class DontDestroy_OnLoad : MonoBehaviour
{
    void Start()
    {
        DontDestroyOnLoad(transform);
    }
    void Update()
    {
        
    }
}
