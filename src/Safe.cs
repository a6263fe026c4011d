/*
 * A combination safe worked with the movement axes while its own Cinemachine camera is active.
 * Horizontal input moves the selection across the digit blocks and lights the chosen one. Vertical
 * input turns the selected gear and steps its digit between 1 and 9. After each turn, and when a
 * sideways move ends, the digits are compared with CorrectDigits; a match moves the stored item to
 * TargetInside, opens the safe and leaves it. The unlocked state is written to PlayerPrefs under
 * Safe_ID when Data_PersistenceChecker raises PrefsSaver, and read back in Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Cinemachine;

public class Safe : Activatable_Object
{
    public CinemachineVirtualCamera Cam;

    GameObject Player;

    public Transform ButtonsContainer;

    List<Transform> ListOfBlocks = new List<Transform>();

    /// <summary>
    /// Holds the current digit of each gear, from 1 to 9, indexed by GearIterator like ListOfBlocks
    /// and ListOfGears. CheckPassword walks it against CorrectDigits, which must be at least as
    /// long.
    /// </summary>
    public List<int> ListOfDigits = new List<int>();

    List<float> ListOfAngels = new List<float>();

    public Transform GearContainer;
    List<Transform> ListOfGears = new List<Transform>();

    public List<int> CorrectDigits = new List<int>();


    AudioSource[] AudioFXs;


    Coroutine Cora,GearCora;

    [Header("ID")]
    public string Safe_ID;


    /// <summary>
    /// A GearSpeed of 2 makes each turn a step of 40 degrees about Z.
    /// </summary>
    float h, v, GearSpeed = 2;

    int GearIterator;

    bool Unlocked=false;

    public Transform TargetInside;
    public string NameOfAnObjectInside;

    public GameObject ObjItself;

    public override void ActivateObject()
    {
        if (!Unlocked)
        {
            base.ActivateObject();
            UseSafe();
        }
    }

    public void UnlockSafe()
    {
        GameObject InsideObject=GameObject.Find(NameOfAnObjectInside);
        if (InsideObject != null)
        {
            if (InsideObject.GetComponent<CommonObject>() != null)
            {
                // A CommonObject already placed in a spot stays where it is; any other object with
                // that name is moved to TargetInside. If no object has that name, the safe still
                // opens.
                if (GameObject.Find(NameOfAnObjectInside).GetComponent<CommonObject>().PlacedInSpot == false) GameObject.Find(NameOfAnObjectInside).transform.position = TargetInside.transform.position;
            }
            else GameObject.Find(NameOfAnObjectInside).transform.position = TargetInside.transform.position;
        }

        Unlocked = true;
        GetComponent<SphereCollider>().enabled = false;
        GetComponent<Animator>().SetBool("Open", true);


        AudioFXs[1].Play();


        ExitSafe();



    }


    public void SavePrefs()
    {
        PlayerPrefs.SetInt(Safe_ID, Unlocked ? 1 : 0);
    }

    void Awake()
    {
        AudioFXs = GetComponents<AudioSource>();

    }

    public void CheckSafeOnStart()
    {
        // Only a stored 1 opens the safe, and it is saved as opened again.
        if(PlayerPrefs.HasKey(Safe_ID) && PlayerPrefs.GetInt(Safe_ID) == 1)
        {
            Unlocked = true;
            GetComponent<SphereCollider>().enabled = false;
            GetComponent<Animator>().SetBool("Open", true);
        }

    }


    void Start()
    {
        ListOfBlocks = new List<Transform>(ButtonsContainer.GetComponentsInChildren<Transform>());
        // GetComponentsInChildren includes the container's own Transform first, so it is removed
        // to leave only the children.
        ListOfBlocks.RemoveAt(0);

        ListOfGears = new List<Transform>(GearContainer.GetComponentsInChildren<Transform>());
        ListOfGears.RemoveAt(0);

        CheckSafeOnStart();

        // Registers SavePrefs so the unlocked flag is written whenever Data_PersistenceChecker
        // invokes PrefsSaver.
        Data_PersistenceChecker.PrefsSaver += SavePrefs;
        NextGearSelect();
    }

    public override void DeactivateObject()
    {
        base.DeactivateObject();

        ExitSafe();
    }


    public void UseSafe()
    {
        // Cancels a pending EnableSafe from a recent exit, so reopening within 0.5 s is not
        // followed by DisNearSafe.
        CancelInvoke("EnableSafe");

        Player_Movement.instance.EnNearSafe();
        Canvas_Director.instance.ShowFTip();

        Cam.gameObject.SetActive(true);
        Cam.m_Priority = 15;
        Player_Movement.instance.DisableInput();

    }

    public void ExitSafe()
    {
        Player_Movement.UserInput = true;
        Activated = false;
        // An axis still held turns no more gears once the safe is left.
        if (Cora != null) StopCoroutine(Cora);
        Cora = null;
        if (GearCora != null) StopCoroutine(GearCora);
        GearCora = null;

        // The near-safe state ends 0.5 s after leaving, through EnableSafe.
        Invoke("EnableSafe",0.5f);
        Cam.m_Priority = 1;
        Cam.gameObject.SetActive(false);

    }

    public void EnableSafe()
    {
        Player_Movement.instance.DisNearSafe();
    }


    protected void Update()
    {
        base.Update();
        if(Input.GetButtonDown("Ability")||Input.GetKeyDown(KeyCode.Escape))
        {
            if (Activated)
            {
                ExitSafe();
            }
        }

        h = Input.GetAxisRaw("Horizontal");
        v = Input.GetAxisRaw("Vertical");

 

        if (Activated)
        {
            // One coroutine per held direction; it repeats steps every 0.1 s while the axis is
            // held and is stopped when the axis returns to 0 or the safe is left.
            if (Cora == null && Mathf.Abs(h) != 0) Cora = StartCoroutine(WaitForShiftRight());
            // Cora is cleared only when h returns to exactly 0. A push that drops below 0.9
            // without being released leaves Cora set, so no new move starts until the axis goes
            // back to 0.
            if (h==0) { if(Cora!=null)  StopCoroutine(Cora); Cora = null; }

            if (GearCora == null && Mathf.Abs(v) != 0) GearCora = StartCoroutine(WaitForGear());
            if (v == 0) { if(GearCora!=null)  StopCoroutine(GearCora); GearCora = null; }


        }

        


    }



    IEnumerator WaitForShiftRight()
    {
        if (h > 0)
        {
            // Update refreshes h every frame, so the loop sees the live axis. With 4 blocks,
            // holding right selects 0, 1, 2, 3, 0 at one step per 0.1 s; a push of 0.9 or less
            // moves nothing.
            while (h > 0.9f)
            {
                if (GearIterator < ListOfBlocks.Count - 1) GearIterator++;
                else GearIterator = 0;

                NextGearSelect();

                yield return new WaitForSeconds(0.1f);
            }

        }
        if (h < 0)
        {
            while (h <= -0.9f)
            {
                if (GearIterator > 0) GearIterator--;
                else GearIterator = ListOfBlocks.Count - 1;

                NextGearSelect();

                yield return new WaitForSeconds(0.1f);
            }
        }

        


        // The code is checked once, when the sideways move ends.
        if (CheckPassword()) UnlockSafe();


    }

    IEnumerator WaitForGear()
    {
        if (v > 0)
        {
            while (v > 0.9f)
            {
                ListOfGears[GearIterator].localEulerAngles += new Vector3(0, 0, GearSpeed*20);

                // Digits wrap from 9 to 1 going up and from 1 to 9 going down, so 0 never appears;
                // turns repeat every 0.2 s while the axis is held.
                if (ListOfDigits[GearIterator] < 9) ListOfDigits[GearIterator]++;
                else ListOfDigits[GearIterator] = 1;
                AudioFXs[0].Play();


                if (CheckPassword()) UnlockSafe();

                yield return new WaitForSeconds(0.2f);
            }

        }
        if (v < 0)
        {
            while (v < -0.9f)
            {
                ListOfGears[GearIterator].localEulerAngles -= new Vector3(0, 0, GearSpeed*20);

                if(ListOfDigits[GearIterator] > 1)ListOfDigits[GearIterator]--;
                else ListOfDigits[GearIterator] = 9;

                if (CheckPassword()) UnlockSafe();
                AudioFXs[0].Play();

                yield return new WaitForSeconds(0.2f);
            }
        }


    }


    public bool CheckPassword()
    {
        for(int i = 0; i < ListOfDigits.Count; i++)
        {
            if (ListOfDigits[i] != CorrectDigits[i]) return false;
        }

        return true;
    }





    public void  NextGearSelect()
    {

        foreach (Transform t in ListOfBlocks)
        {
            t.GetComponent<ChangeEmissionColor>().EmissionPower = 0;
        }

        // An emission of 1.2 marks the selected block; every block is set to 0 first.
        ListOfBlocks[GearIterator].GetComponent<ChangeEmissionColor>().EmissionPower = 1.2f;
    }

    private void OnDestroy()
    {
        // Drops the camera priority so it no longer outranks other virtual cameras if the safe is
        // destroyed while in use.
        Cam.m_Priority = 1;
    }
}
