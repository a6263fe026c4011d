/*
 * Fades a renderer away by raising its _Cutoff alpha threshold from 0 to 1 in steps of 0.04, or
 * lowers it back. Both directions share one Coroutine slot, so starting one stops the other, and
 * the new fade resumes from the current AlphaValue.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CutoutMaterialNear : MonoBehaviour
{
    Coroutine Cora;
    MaterialPropertyBlock props;
    float AlphaValue;
    
    void Start()
    {
        props = new MaterialPropertyBlock();
        GetComponent<Renderer>().GetPropertyBlock(props);
        props.SetFloat("_Cutoff", AlphaValue);
        GetComponent<Renderer>().SetPropertyBlock(props);
    }
    public void Start_Out_Cora()
    {
        // A coroutine cannot start on an inactive object, so calls made while hidden are ignored
        // and AlphaValue stays where it was.
        if (gameObject.activeInHierarchy)
        {
            if (Cora != null)
                StopCoroutine(Cora);
            Cora = StartCoroutine(CoraFadeOut());
        }
    }
    public void Start_In_Cora()
    {
        if (gameObject.activeInHierarchy)
        {
            if (Cora != null)
                StopCoroutine(Cora);
            Cora = StartCoroutine(CoraFadeIn());
        }
    }
    IEnumerator CoraFadeOut()
    {
        while (AlphaValue<1)
        {
            yield return new WaitForSeconds(0.01f);
            // Starting from 0, it takes 25 steps to reach 1, at least 25 frames, since each wait
            // lasts one frame or more.
            AlphaValue+=0.04f;
            props.SetFloat("_Cutoff", AlphaValue);
            GetComponent<Renderer>().SetPropertyBlock(props);
        }
    }
    IEnumerator CoraFadeIn()
    {
        while (AlphaValue > 0)
        {
            yield return new WaitForSeconds(0.01f);
            AlphaValue -= 0.04f;
            props.SetFloat("_Cutoff", AlphaValue);
            GetComponent<Renderer>().SetPropertyBlock(props);
        }
    }
}
