/*
 * Fades this object's AudioSource up to MaxVolume or down to silence when VolumeUpFunc or
 * VolumeDownFunc is called. Both rely on the AudioSource that Start looks up.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AudioZone : MonoBehaviour {

    private AudioSource ThisMusicZone;

    private bool Playing;
    public float MaxVolume;

    Coroutine Cora;


    // Use this for initialization
    void Start () {
        ThisMusicZone = GetComponent<AudioSource>();
	}

    public void VolumeDownFunc()
    {
        // One fade at a time: a new request replaces the running one.
        if (Cora != null)
            StopCoroutine(Cora);
        Cora = StartCoroutine(VolumeDown());
    }

    public void VolumeUpFunc()
    {
        if (Cora != null)
            StopCoroutine(Cora);
        Cora = StartCoroutine(VolumeUP());
    }


    IEnumerator VolumeUP()
    {
        // Each step adds 0.02 every 0.1 s, so going from 0 to a MaxVolume of 0.5 takes about 25
        // steps, roughly 2.5 seconds.
        while (ThisMusicZone.volume < MaxVolume)
        {
            yield return new WaitForSeconds(0.1f);
            ThisMusicZone.volume += .02f;
        }
    }

    IEnumerator VolumeDown()
    {
        // AudioSource keeps volume in the range 0 to 1, so a step past zero lands on 0 and ends
        // the loop.
        while (ThisMusicZone.volume > 0)
        {
            yield return new WaitForSeconds(0.1f);
            ThisMusicZone.volume -= .02f;
        }
    }
}
