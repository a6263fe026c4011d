/*
 * Runs a looping horn sequence. StartEpilogue calls FlegmaHornPlay, which plays the horn given by
 * ArrayOfCalls[Iterator], sets CallType and fires the matching prism animation when that prism's
 * quest object is activated. EffectForCamera then moves the camera, waits 8 s, advances Iterator
 * and plays the next call. The three Activate…Horn methods answer the current call: once the
 * sequence runs, a wrong horn raises FlegmaWorldLevel, and the right one lowers it only on every
 * third step. TheEnd stops the loop and mutes every source.
 */
using Cinemachine;
using System.Collections;
using UnityEngine;

public class Mechanism_Device : MonoBehaviour
{
    public enum CurrentCall
    {
        Cir,
        Chr,
        Tri
    }
    public CurrentCall CallType;

    private Quest_Object mechquest;
    private int Iterator;
    /// <summary>
    /// Each value indexes both CurrentCall and HornCalls: 0 is circle, 1 is cross and 2 is
    /// triangle, as FlegmaHornPlay maps them.
    /// </summary>
    public int[] ArrayOfCalls = { 0, 1, 2, 0, 2, 2, 1, 2, 0};
    public AudioSource[] HornCalls;
    public AudioSource[] MechanismCalls;

    private bool StartedProcess;

    public UnityEngine.Playables.PlayableDirector CutsceneWrongButton;

    [Header("Треугольник")]
    public Animator PrismT;
    [Header("Крест")]
    public Animator PrismChr;
    [Header("Круг")]
    public Animator PrismCir;

    private Coroutine Cor;

    void Start()
    {
        mechquest = GetComponent<Quest_Object>();
    }

    public void ActivateTriangeHorn()
    {
        // A horn sounds only once this object's Quest_Object is activated; before StartEpilogue
        // the press has no other effect.
        if (mechquest.Activated)
        {
            MechanismCalls[2].Play();
            if (StartedProcess)
            {
                if (CallType == CurrentCall.Tri)
                {
                    // The right horn counts only when Iterator is 0, 3 or 6; at other steps it
                    // does nothing further.
                    if (Iterator % 3 == 0)
                    {
                        GameData_Saver.Instance.LocalProgressData.FlegmaWorldLevel -= 1;
                        ShowWrongChoice();
                    }
                }
                else
                {
                    // Any horn other than the current call adds a level, even at steps where the
                    // right one would not count.
                    GameData_Saver.Instance.LocalProgressData.FlegmaWorldLevel += 1;
                    ShowWrongChoice();
                }
            }
        }
    }

    public void ActivateCircleHorn()
    {
        if (mechquest.Activated)
        {
            MechanismCalls[0].Play();
            if (StartedProcess)
            {
                if (CallType == CurrentCall.Cir)
                {
                    if (Iterator % 3 == 0)
                    {
                        GameData_Saver.Instance.LocalProgressData.FlegmaWorldLevel -= 1;
                        ShowWrongChoice();
                    }
                }
                else
                {
                    GameData_Saver.Instance.LocalProgressData.FlegmaWorldLevel += 1;
                    ShowWrongChoice();
                }
            }
        }
    }

    public void AddSomeFlegmToTheWorld()
    {
        GameData_Saver.Instance.LocalProgressData.FlegmaWorldLevel +=1;
        FlegmaShip.instance.PlayHorn();
        ShowWrongChoice();
    }

    public void ShowWrongChoice()
    {
        CutsceneWrongButton.Play();
        // UpdateCondition runs 0.5 s after the cutscene starts, and it recomputes the world
        // condition and the level display.
        Invoke(nameof(UpdateCondition),0.5f);
    }

    public void UpdateCondition()
    {
        Spawn_Position.instance.DetermineWorldCondition();
        Canvas_Director.instance.ShowWorldFlegmaLevel();
    }

    public void ActivateChristHorn()
    {
        if (mechquest.Activated)
        {
            MechanismCalls[1].Play();
            if (StartedProcess)
            {
                if (CallType == CurrentCall.Chr)
                {
                    if (Iterator % 3 == 0)
                    {
                        GameData_Saver.Instance.LocalProgressData.FlegmaWorldLevel -= 1;
                        ShowWrongChoice();
                    }
                }
                else
                {
                    GameData_Saver.Instance.LocalProgressData.FlegmaWorldLevel += 1;
                    ShowWrongChoice();
                }
            }
        }
    }

    public void TheEnd()
    {
        // Each coroutine starts the next call itself, so stopping the latest one ends the chain;
        // the zero volumes silence sources that are already playing.
        if(Cor!=null)
        StopCoroutine(Cor);
        HornCalls[0].volume = 0;
        HornCalls[1].volume = 0;
        HornCalls[2].volume = 0;
        MechanismCalls[0].volume = 0;
        MechanismCalls[1].volume = 0;
        MechanismCalls[2].volume = 0;
    }

    public void StartEpilogue()
    {
        StartedProcess = true;
        FlegmaHornPlay();
        FlegmaShip.instance.StopCommonCall();
    }

    IEnumerator EffectForCamera()
    {
        StaticVirtualCameraPosition.instance.HornCamera();
        yield return new WaitForSeconds(6f);
        StaticVirtualCameraPosition.instance.Horn = false;
        StaticVirtualCameraPosition.instance.IdleCamera();
        yield return new WaitForSeconds(2f);
        // Iterator cycles 0 to 8 over the nine entries, so after step 8 the next call is
        // ArrayOfCalls[0]; each step takes 6 s + 2 s = 8 s.
        if (Iterator < 8)
        {
            Iterator++;
        }
        else
        {
            Iterator = 0;
        }
        FlegmaHornPlay();
    }

    public void FlegmaHornPlay()
    {
        Cor = StartCoroutine(EffectForCamera());
        if (ArrayOfCalls[Iterator]==0)
        {
            CallType = CurrentCall.Cir;
            HornCalls[0].Play();
            if (PrismCir.GetComponent<Quest_Object>().Activated)
            {
                PrismCir.SetTrigger("Activate");
            }
        }
        else if(ArrayOfCalls[Iterator] == 1)
        {
            CallType = CurrentCall.Chr;
            HornCalls[1].Play();
            if (PrismChr.GetComponent<Quest_Object>().Activated)
            {
                PrismChr.SetTrigger("Activate");
            }
        }
        else if (ArrayOfCalls[Iterator] == 2)
        {
            CallType = CurrentCall.Tri;
            HornCalls[2].Play();
            if (PrismT.GetComponent<Quest_Object>().Activated)
            {
                PrismT.SetTrigger("Activate");
            }
        }
    }

    void Update()
    {
        
    }
}
