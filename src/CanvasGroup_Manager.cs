/*
 * Fades the CanvasGroup on the same GameObject in and out with two coroutines, whose stored
 * handles mark whether each fade is still running. FadeIn cancels any running fade-out and raises
 * alpha by 0.01 after each 0.01 s wait until it reaches 1. It then holds for 2 s and calls FadeOut
 * itself, so every fade-in ends in a fade-out. FadeOut lowers alpha the same way down to 0. If
 * FadeOut is called again mid-fade, it restarts from full alpha.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CanvasGroup_Manager : MonoBehaviour
{
    Coroutine StartCora,EndCora;
    CanvasGroup CanvasG;
    private void Awake()
    {
        CanvasG = GetComponent<CanvasGroup>();
    }
    public void FadeIn()
    {
        // A fade-out still running would fight the new fade-in.
        if (EndCora != null)
        {
            StopCoroutine(EndCora);
            EndCora = null;
        }
        if (StartCora == null)
        {
            StartCora = StartCoroutine(FadeInCora());
        }
        else
        {
            // Called again mid-fade, it restarts from 0 in place of the earlier fade.
            StopCoroutine(StartCora);
            CanvasG.alpha = 0;
            StartCora = StartCoroutine(FadeInCora());
        }
    }

    IEnumerator FadeInCora()
    {

        while (CanvasG.alpha < 1)
        {
            // WaitForSeconds lasts at least one frame, so the 100 steps from 0 to 1 take at least
            // 1 s, and longer at low frame rates.
            yield return new WaitForSeconds(0.01f);
            CanvasG.alpha += 0.01f;
        }

        yield return new WaitForSeconds(2);
        FadeOut();
        StartCora = null;

    }

    public void FadeOut()
    {
        if (EndCora == null)
        {
            EndCora = StartCoroutine(FadeOutCora());
        }
        else
        {
            StopCoroutine(EndCora);
            CanvasG.alpha = 1;
            EndCora = StartCoroutine(FadeOutCora());
        }
    }

    IEnumerator FadeOutCora()
    {


        while (CanvasG.alpha > 0)
        {
            yield return new WaitForSeconds(0.01f);
            CanvasG.alpha -= 0.01f;
        }

        EndCora = null;

    }

}
