using UnityEngine;

/// <summary>
/// Exposes OnLongActivate for inspector wiring; the callbacks hold no logic.
/// </summary>
public class LongPressButton : MonoBehaviour
{
    public UnityEngine.Events.UnityEvent OnLongActivate;
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    private void OnTriggerEnter(Collider other)
    {
   
    }
}
