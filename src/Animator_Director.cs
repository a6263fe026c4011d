/*
 * Runs an Animator on a loop. If FromStart is set, Start waits a random delay and then calls
 * PlayAnimation, which flips the named bool, fires the named trigger, runs the PerformFX hook and
 * starts the next random wait.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Animator_Director : MonoBehaviour
{
    public string Bool_Name;
    public string Trigger_Name;
    public bool FromStart;
    private Animator ThisAnim;

    // Use this for initialization
    protected void Start()
    {
        ThisAnim = GetComponent<Animator>();
        if (FromStart)
            StartCoroutine(WaitRandomTime());
    }

    IEnumerator WaitRandomTime()
    {
        // Random.Range with int arguments excludes the upper bound, so each delay is a whole 2 to
        // 9 seconds.
        yield return new WaitForSeconds(Random.Range(2, 10));
        PlayAnimation();
    }

    public void PlayAnimation()
    {
        if (Bool_Name != string.Empty)
            ThisAnim.SetBool(Bool_Name, !ThisAnim.GetBool(Bool_Name));

        if (Trigger_Name != string.Empty)
            ThisAnim.SetTrigger(Trigger_Name);
        PerformFX();
        StartCoroutine(WaitRandomTime());
    }
    public virtual void PerformFX()
    {

    }
}
