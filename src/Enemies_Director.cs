/*
 * Singleton that relays one "become aware of this object" call to every listener of the static
 * SetAwareFlegma event, so the caller does not need to know which creatures exist.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Enemies_Director : MonoBehaviour
{
    public static Enemies_Director Instance;
    public delegate void AwareDelegate(GameObject obj);
    public static event AwareDelegate SetAwareFlegma;
    public GameObject FlegmaCreature;
    public bool CreatureEnabledFromStart;
    
    private void Awake()
    {
        Instance = this;
    }
    void Start()
    {

    }

    public void SetAwareCreatures(GameObject ObjToFollow)
    {
        // The null check skips the raise when nothing has subscribed; invoking a null delegate
        // would throw.
        if (SetAwareFlegma != null)
            SetAwareFlegma(ObjToFollow);
    }


    IEnumerator CheckForCreature()
    {
        print(GameData_Saver.Instance.LocalProgressData.Robot_Flegm);
        // The wait shrinks by 10 seconds per Robot_Flegm point: 0 waits 120 seconds, 5 waits 70.
        yield return new WaitForSeconds(120 - GameData_Saver.Instance.LocalProgressData.Robot_Flegm * 10);
    }
    // Update is called once per frame
    void Update()
    {
        
    }
}
