/*
 * Fires one inspector event whenever the object is enabled and another whenever it is disabled.
 */
using UnityEngine;
using UnityEngine.Events;


public class Universal_OnEnableActivator : MonoBehaviour
{

    public UnityEvent OnEnableEvent;
    public UnityEvent OnDisableEvent;
    private void OnEnable()
    {
        OnEnableEvent.Invoke();
    }

    private void OnDisable()
    {
        OnDisableEvent.Invoke();
    }
}
