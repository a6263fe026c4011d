/*
 * Plays a horn sound on a random timer and, each time, runs a camera sequence on
 * StaticVirtualCameraPosition: a 6-second horn shot, a 4-second idle shot, then a second 6-second
 * horn shot. The static instance is set in Start, so other scripts can reach it only after that.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FlegmaShip : MonoBehaviour
{
    AudioSource Source;
    public AudioFX Horn;
    public static FlegmaShip instance;
    void Start()
    {
        instance = this;
        Source = GetComponent<AudioSource>();
        // The delay and the repeat rate are each picked once, here, from 200 to 300 seconds, so
        // the interval stays fixed for this object's lifetime; StopCommonCall cancels it.
        InvokeRepeating("PlayHorn", Random.Range(200, 300), Random.Range(200, 300));
    }
    [ContextMenu("Play Horn")]
    public void PlayHorn()
    {
        Horn.Play(Source);
        StartCoroutine(EffectForCamera());
    }
    public void StopCommonCall()
    {
        CancelInvoke("PlayHorn");
    }
    IEnumerator EffectForCamera()
    {
        StaticVirtualCameraPosition.instance.HornCamera();
        yield return new WaitForSeconds(6);
        StaticVirtualCameraPosition.instance.Horn =false;
        StaticVirtualCameraPosition.instance.IdleCamera();
        yield return new WaitForSeconds(4);
        StaticVirtualCameraPosition.instance.HornCamera();
        yield return new WaitForSeconds(6);
        StaticVirtualCameraPosition.instance.Horn = false;
        StaticVirtualCameraPosition.instance.IdleCamera();
    }
    // Update is called once per frame
    void Update()
    {
        
    }
}
