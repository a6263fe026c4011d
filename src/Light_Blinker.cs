/*
 * Makes a light flicker forever, switching between off and AverageIntensity plus a random offset.
 * Each switch comes after a wait within half a second either side of AverageSpeed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Light_Blinker : MonoBehaviour
{
    public float AverageSpeed;
    Light ThisLight;
    public float AverageIntensity;
    private void Awake()
    {
        ThisLight = GetComponent<Light>();
        StartCoroutine(Blink());
    }
    IEnumerator Blink()
    {
        while (true)
        {
            yield return new WaitForSeconds(Random.Range(AverageSpeed-0.5f, AverageSpeed + 0.5f));
            if (ThisLight.intensity==0)
            {
                // Integer Random.Range(-1, 1) returns only -1 or 0, so the light is never brighter
                // than AverageIntensity.
                ThisLight.intensity = AverageIntensity+Random.Range(-1, 1);
            }
            else
            {
                ThisLight.intensity = 0;
            }
        }
    }
}
