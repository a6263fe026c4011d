/*
 * Drives the player robot on top of the shared robot base. FixedUpdate reads the movement axes and
 * moves the Rigidbody relative to the tagged camera. Update handles button presses (jump, stealth,
 * info panel, dropping or activating held objects, the electric ability) and then feeds the walk
 * animation. The static UserInput flag gates both loops; pickup, death, being taken by the TV and
 * labyrinth loading clear it and later set it again. A hand holder counts as empty with one child
 * and as holding an object when a second child (index 1) is present, and the
 * L_Hand_Filled/R_Hand_Filled flags and UI tips are kept in step with that. While the robot keeps
 * moving, a coroutine emits sound waves from the object pool.
 */
using System.Collections;
using UnityEngine;
using UnityStandardAssets.Cameras;


public class Player_Movement : Robot_Code
{
    /// <summary>
    /// Units per second passed to MovePosition and sent to the animator's "Speed";
    /// EnterStealthMode, ExitStealthMode, LowerSpeed and StandartSpeed overwrite it with 4 or 9.
    /// </summary>
    public float speed;
    public float ForceOfJump;
    /// <summary>
    /// Camera-relative direction from Move, either unit length or zero; Update turns the body
    /// toward it and LaunchWave keeps looping while it is non-zero.
    /// </summary>
    private Vector3 movement;
    private Rigidbody thisRigidbody;
    /// <summary>
    /// Axis values from the last FixedUpdate, kept so Animate can tell whether movement input is
    /// held.
    /// </summary>
    private float h;
    private float v;
    public static Player_Movement instance;
    public float LerpTime;
    private float currentLerpTime;
    private float perc;
    public bool UserInputGrip;
    /// <summary>
    /// Set by CanStandUp/CantStandUp; ExitStealthMode only restores full height while this is true.
    /// </summary>
    bool CanUp = true;
   
    /// <summary>
    /// Static, so one value is shared by every instance and persists across scene loads; it gates
    /// input in Update and FixedUpdate and ends the LaunchWave loop when false.
    /// </summary>
    public static bool UserInput = true;
    private Transform camera;
    Object_Pool Pool;
    /// <summary>
    /// Non-null while LaunchWave runs, so Move starts at most one wave loop at a time.
    /// </summary>
    Coroutine SoundWaveCora;
    bool InStealth;
    /// <summary>
    /// After a spike hit, Update pins the robot each frame to DeathSpike, the spike's first child.
    /// </summary>
    bool DeadConnected;
    Transform DeathSpike;
    [Header("Hand Holder")]
    public Transform HandHolderLeft;
    public Transform HandHolderRight;
    [Header("Abilities")]
    public Electricity_Charger Electro_Charge;
  
    [Header("Ceiling Checker")]
    public Transform CeilingCaster;
    /// <summary>
    /// Delay in seconds passed to Invoke before CanChargeNow re-enables the ability.
    /// </summary>
    float Electro_Charge_Time;
    bool CanElectroCharge = true;
    public bool L_Hand_Filled;
    public bool R_Hand_Filled;
    /// <summary>
    /// Throttle for particle damage: false for 0.8 s after each hit.
    /// </summary>
    bool Ping = true;
    public bool CanMakeDoubleJump;
    /// <summary>
    /// Two slots where 0 means free and 1 means taken.
    /// </summary>
    int[] FreeSpots = new int[2];
    public static bool Hidden;
    public CharacterController Controller;

    /// <summary>
    /// True when at least one of the two slots is 0, e.g. {1,0} gives true and {1,1} gives false.
    /// </summary>
    public bool CheckForFreeSpot()
    {
        if (FreeSpots[0] == 0)
        {
            return true;
        }
        else if (FreeSpots[1] == 0)
        {
            return true;
        }
        else return false;
    }
    /// <summary>
    /// Marks the first free slot as taken, e.g. {0,1} becomes {1,1}; with no free slot nothing
    /// changes.
    /// </summary>
    public void AddSpot()
    {
        if (System.Array.IndexOf(FreeSpots, 0) != -1)
        {
            int index = System.Array.IndexOf(FreeSpots, 0);
            FreeSpots[index] = 1;
        }
    }
    /// <summary>
    /// Frees the first taken slot, e.g. {1,1} becomes {0,1}; with no taken slot nothing changes.
    /// </summary>
    public void MinusSpot()
    {
        if (System.Array.IndexOf(FreeSpots, 1) != -1)
        {
            int indx = System.Array.IndexOf(FreeSpots, 1);
            FreeSpots[indx] = 0;
        }
    }

    void Awake()
    {
        // Runs the base setup first, which caches ThisAnimator and the ragdoll parts that almost
        // every method here uses.
        base.Awake();
        instance = this;


    }
    public static void HideNow()
    {
        Hidden = true;
    }
    public static void UnHideNow()
    {
        Hidden = false;
    }

    MeshRenderer[] AllChildRenderes;
    bool RenderersEnabled;
    /// <summary>
    /// Toggles every child MeshRenderer on each call; RenderersEnabled starts false, so the first
    /// call turns renderers on rather than off.
    /// </summary>
    public void DisableRenderer()
    {
        if (RenderersEnabled)
        {
            foreach (Renderer Rend in AllChildRenderes)
            {


                Rend.enabled = false;
            }
            RenderersEnabled = false;
        }
        else
        {
            foreach (Renderer Rend in AllChildRenderes)
            {


                Rend.enabled = true;
            }
            RenderersEnabled = true;
        }
    }


    void Start()
    {
        
        // Collected once, so DisableRenderer only toggles renderers that existed at Start.
        AllChildRenderes = GetComponentsInChildren<MeshRenderer>();
        Cursor.visible = false;
        // UserInput is static and keeps its old value across scene loads, so it is reset here.
        UserInput = true;
        // Pool stays null when no object is tagged "Pool"; LaunchWave checks for that before
        // emitting.
        if (GameObject.FindGameObjectWithTag("Pool") != null)
            Pool = GameObject.FindGameObjectWithTag("Pool").GetComponent<Object_Pool>();
        thisRigidbody = GetComponent<Rigidbody>();
        // On return from the labyrinth, input stays off while the "Detrans" animation plays, and
        // Invoke turns it back on after 1 s.
        if (GameData_Saver.Instance.ReturnedFromLabyrinth)
        {
            UserInput = false;

            Canvas_Director.instance.ShowWorldFlegmaLevel();
            ShowReturnFromLabyrinth();
            Invoke("EnableInputPlayer", 1f);
        }
    }
    public void EnableInputPlayer()
    {
        UserInput = true;
    }
    public void DisableUserInputGrip()
    {
        UserInputGrip = false;
    }
    public void EnableUserInputGrip()
    {
        UserInputGrip = true;
    }
    public void ShowReturnFromLabyrinth()
    {
        ThisAnimator.SetTrigger("Detrans");
        // Clearing the flag stops the next Start from replaying the return sequence.
        GameData_Saver.Instance.ReturnedFromLabyrinth = false;
    }
    /// <summary>
    /// Undoes RobotWasTaken: unparents the robot, stops it, hands it back to physics, leaves grip
    /// mode and restores input.
    /// </summary>
    public void DropRobot()
    {
        
        transform.SetParent(null);
        thisRigidbody.velocity = Vector3.zero;
        thisRigidbody.isKinematic = false;
        ThisAnimator.SetBool("TakenByTV", false);
        DisableUserInputGrip();
        UserInput = true;
    }
    /// <summary>
    /// Kinematic so the carrier's transform moves the robot; grip mode lets Update's else branch
    /// still fire the Ability button while normal input is off.
    /// </summary>
    public void RobotWasTaken()
    {
        ThisAnimator.SetBool("TakenByTV", true);
        DisableInput();
        EnableUserInputGrip();
        thisRigidbody.isKinematic = true;
    }

    /// <summary>
    /// Returns 1 in stealth and 0 otherwise.
    /// </summary>
    public int ReturnInStealth()
    {
        if (InStealth) {
            return 1;
        }
        else {
            return 0;
        }
    }
    public bool CeilingCast()
    {
        Ray Castr = new Ray(CeilingCaster.position, Vector3.up);
       // Casts a sphere of radius 1 upward from CeilingCaster for up to 1 unit; true when
       // something is that close overhead. CeilingCaster sits lower while in stealth.
       return  Physics.SphereCast(Castr, 1f, 1f);
    }
    public void CanStandUp()
    {
        CanUp = true;
    }
    public void CantStandUp()
    {
        CanUp = false;
    }
    /// <summary>
    /// Also ends the run effect and clears "Walk"; pickups, death, ragdoll and labyrinth loading
    /// all go through here.
    /// </summary>
    public void DisableInput()
    {
     
      
        
            UserInput = false;
            // Animate runs once more here, with the axes let go, because the Update branch that
            // normally calls it is skipped once UserInput is false, so the walk state and run
            // camera would otherwise stay as they were.
            h = 0;
            v = 0;
            Animate();
            GetComponentInChildren<FX_Anim_Sync>().EndRun();
            ThisAnimator.SetBool("Walk", false);
        
        
    }
    /// <summary>
    /// While true, Update ignores the Ability button.
    /// </summary>
    bool NearSafe;
    public void EnNearSafe()
    {
        NearSafe = true;
    }
    public void DisNearSafe()
    {
        NearSafe = false;
    }
    public void SpawnOutOfLabyrinth()
    {
        // Spawns the loader at the robot and saves default data.
        Instantiate(OutOfLabyrinthLoader, transform.position, Quaternion.identity);
        GameData_Saver.Instance.SaveDefault();
    }
    [Header("Labyrinth Loader")]
    public GameObject LabyrinthLoader;
    public GameObject OutOfLabyrinthLoader;
    public Cinemachine.CinemachineVirtualCamera TransCam;
    private void Update()
    {
        // Base Update (leg check, ground and fall tracking) runs only while the animator is
        // enabled; GoRagdoll disables the animator, so it stops after death.
        if (ThisAnimator.enabled)
        {
            base.Update();
        }
      
        if (UserInput)
        {
           
            if (Input.GetButtonDown("Jump"))
            {
                // A jump needs ground contact and no animator state tagged "Falling" on layer 0.
                if (IsGrounded())
                {
                    if (!ThisAnimator.GetCurrentAnimatorStateInfo(0).IsTag("Falling"))
                    {
                        Jump();
                        GetComponentInChildren<FX_Anim_Sync>().PlayJump();
                    }
                }
            }
            if (Input.GetButtonDown("Stealth"))
            {
                // Stealth toggles; ExitStealthMode may refuse with a deny animation when CanUp is
                // false.
                if (InStealth)
                {
                    
                    ExitStealthMode();

                }
                else
                {
                    EnterStealthMode();
                    
                }
            }
            if (Input.GetButtonDown("Info"))
            {
                ThisAnimator.SetBool("ShowInfo", !ThisAnimator.GetBool("ShowInfo"));
                GetComponentInChildren<InfoPanel>().UpdateInfo();
                WhatObjectInHand.instance.ShowObjectsInHands();
            }
            // Accepts either the button or a fully pressed axis value of 1, so an axis-style input
            // can drop too.
            if (Input.GetButtonDown("DropLeftHand") || Input.GetAxisRaw("DropLeftHand") == 1f)
            {

                EmptyHand(1);
            }
            if (Input.GetButtonDown("DropRightHand") || Input.GetAxisRaw("DropRightHand") == 1f)
            {

                EmptyHand(2);
            }
            if (Input.GetButtonDown("Ability"))

            {
                // Blocked near a safe and during the cooldown that ElectroAbilityActivation
                // starts.
                if (!NearSafe)
                {
                    
                    if (CanElectroCharge)
                    {
                        if (UserInput)
                        {
                            ElectroAbilityActivation();
                        }
                    }
                }
            }
            if (Input.GetButtonDown("ActivateLeftHand"))
            {
                // The held object is the holder's child at index 1; with an empty hand a deny
                // animation plays.
                if (L_Hand_Filled)
                {
                    HandHolderLeft.GetChild(1).GetComponent<CommonObject>().ActivateAdvancedObj();
                }
                else
                {
                    DenyAnimation();
                }
            }
            if (Input.GetButtonDown("ActivateRightHand"))
            {
                if (R_Hand_Filled)
                {
                    HandHolderRight.GetChild(1).GetComponent<CommonObject>().ActivateAdvancedObj();
                }
                else
                {
                    DenyAnimation();
                }
            }
            // Runs each frame while input is enabled so the walk state follows the latest axes.
            Animate();
        }
        else if (UserInputGrip && Input.GetButtonDown("Ability"))
        {
            if (CanElectroCharge)
            {
                ElectroAbilityActivation();
            }
        }
        if (DeadConnected)
        {
            transform.position = DeathSpike.position;
        }
        // Each frame closes 15% of the remaining angle toward the movement direction, giving a
        // smooth turn.
        if (movement.magnitude != 0)
        {
            transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(movement.normalized), 0.15f);
        }

    }
    private void CanChargeNow()
    {
        CanElectroCharge = true;
    }
    /// <summary>
    /// Needs the Electricity1 upgrade: starts the cooldown, fires the charger, adds achievement
    /// progress, drops both hands and schedules CanChargeNow after Electro_Charge_Time seconds.
    /// Without the upgrade only a deny trigger plays.
    /// </summary>
    public void ElectroAbilityActivation()
    {
        if (Robot_Determinant.Instance.Electricity1)
        {
            CanElectroCharge = false;
            UseActiveAbility();
          //  ADD Achivement
            GetComponent<UniversalACH_Counter>().AddProgress();
            EmptyHand(1);
            EmptyHand(2);
            Invoke("CanChargeNow", Electro_Charge_Time);
        }
        else ThisAnimator.SetTrigger("Deny");

    }

    public void UseActiveAbility()
    {
        // Fires only while the charger's GameObject is active; the cooldown and hand drop in
        // ElectroAbilityActivation happen either way.
        if (Electro_Charge.gameObject.activeSelf)
        {
            Electro_Charge.LaunchElectricity();
        }
    }
    
    /// <summary>
    /// Hand 1 is left and 2 is right, and any other value does nothing. A holder with only one
    /// child is treated as empty and left alone; otherwise the flag, tip, torch pose and hand UI
    /// are cleared and Lose is called on the held object.
    /// </summary>
    public void EmptyHand(int Hand)
    {
        switch (Hand)
        {
            case 1:

                if (HandHolderLeft.childCount > 1)
                {
                    L_Hand_Filled = false;
                    Canvas_Director.instance.CloseLActivateTip();
                    ThisAnimator.SetBool("Torch", false);
                    HandHolderLeft.GetChild(1).GetComponent<CommonObject>().Lose();
                    WhatObjectInHand.instance.CloseLeftHand();
                    
                }
                break;
            case 2:

                if (HandHolderRight.childCount > 1)
                {
                    R_Hand_Filled = false;
                    Canvas_Director.instance.CloseRActivateTip();
                    ThisAnimator.SetBool("TorchR", false);
                    HandHolderRight.GetChild(1).GetComponent<CommonObject>().Lose();
                    WhatObjectInHand.instance.CloseRightHand();
                   
                }
                break;
        }
    }
    /// <summary>
    /// Same as EmptyHand(int), except an object whose ID is "Umbrella" stays in the hand and
    /// nothing is cleared.
    /// </summary>
    public void EmptyHand(int Hand,bool Accident)
    {
        switch (Hand)
        {
            case 1:

                if (HandHolderLeft.childCount > 1)
                {
                    if (HandHolderLeft.GetChild(1).GetComponent<CommonObject>().ID != "Umbrella")
                    {
                        L_Hand_Filled = false;
                        Canvas_Director.instance.CloseLActivateTip();
                        ThisAnimator.SetBool("Torch", false);
                        HandHolderLeft.GetChild(1).GetComponent<CommonObject>().Lose();
                        WhatObjectInHand.instance.CloseLeftHand();
                    }
                }
                break;
            case 2:

                if (HandHolderRight.childCount > 1)
                {
                    if (HandHolderRight.GetChild(1).GetComponent<CommonObject>().ID != "Umbrella")
                    {
                        Canvas_Director.instance.CloseRActivateTip();
                        R_Hand_Filled = false;
                        ThisAnimator.SetBool("TorchR", false);
                        HandHolderRight.GetChild(1).GetComponent<CommonObject>().Lose();
                        WhatObjectInHand.instance.CloseRightHand();
                    }
                }
                break;
        }
    }
    private void OnEnable()
    {
        // Rebinding on enable resets animator parameters and bindings after the object was
        // switched off. Switching off also ended the sound-wave loop without clearing its handle.
        ThisAnimator.Rebind();
        SoundWaveCora = null;
    }
    /// <summary>
    /// Crouches: lowers the ceiling probe to 0.7, shrinks the capsule from height 6.5 to 5.22 with
    /// its center moved from -1.17 to -1.75, and sets speed to 4.
    /// </summary>
    void EnterStealthMode()
    {
        CeilingCaster.transform.localPosition = new Vector3(0f, 0.7f, 0);
        GetComponent<CapsuleCollider>().center = new Vector3(0, -1.75f, 0);
        GetComponent<CapsuleCollider>().height = 5.22f;
        InStealth = true;
        ThisAnimator.SetBool("Stealth", true);
        speed = 4f;
    
    }
    /// <summary>
    /// Stands up only when CanUp is true, restoring the probe, capsule and speed 9; otherwise a
    /// deny animation plays.
    /// </summary>
    void ExitStealthMode()
    {
        if (CanUp)
        {
            CeilingCaster.transform.localPosition = new Vector3(0f, 1.325f, 0);
            GetComponent<CapsuleCollider>().center = new Vector3(0, -1.17f, 0);
            GetComponent<CapsuleCollider>().height = 6.5f;
            InStealth = false;
            ThisAnimator.SetBool("Stealth", false);
            speed = 9f;
        }
        else
        {
            DenyAnimation();
        }
    }
    /// <summary>
    /// Any non-zero axis counts as walking and starts the run camera; otherwise the run camera
    /// stops and "Walk" is cleared.
    /// </summary>
    private void Animate()
    {
        
       
        if (h != 0 || v != 0)
        {
            Camera_Follow.RunCamera();
            ThisAnimator.SetBool("Walk", true);
            ThisAnimator.SetFloat("Speed", speed);
        }
        else
        {
            Camera_Follow.StopRunCamera();
            if (ThisAnimator != null)
            {
                ThisAnimator.SetBool("Walk", false);
            }
        }
      

        
        
    }
    void FixedUpdate()
    {

        // Axes are read at the physics rate so they match the MovePosition calls in Move.
        if (UserInput)
        {
            h = Input.GetAxis("Horizontal");
            v = Input.GetAxis("Vertical");
            Move(h, v);
        }
      

      


    }

    private void Move(float h, float v)
    {

        // Normalizing keeps diagonals no faster than straight moves: (1,0,1) becomes about
        // (0.707,0,0.707).
        movement = new Vector3(h, 0f, v).normalized;
        // Turns input into camera space; with no object tagged "Camera", the input stays on world
        // axes.
        if (GameObject.FindGameObjectWithTag("Camera") != null)
        {
            movement = GameObject.FindGameObjectWithTag("Camera").transform.TransformDirection(movement);


        }
        if (movement.magnitude != 0)
        {
            // Running is read by the base CheckLeg to pick the one-legged pose.
            Running = true;
            if (!InStealth)
            {
                // Each physics step moves speed × fixedDeltaTime, e.g. 9 × 0.02 = 0.18 units with
                // a 0.02 s step.
                thisRigidbody.MovePosition(transform.position + movement * speed * Time.fixedDeltaTime); 
            }
            else
            {
                // Stealth also divides by 1.7: at speed 4 that is about 2.35 units per second.
                thisRigidbody.MovePosition(transform.position + movement * speed / 1.7f * Time.fixedDeltaTime);
            }
            if (SoundWaveCora == null)
            {
                SoundWaveCora = StartCoroutine(LaunchWave());
            }
            // Running effects play only with ground contact; in the air they are ended.
            if (IsGrounded())
            {
                GetComponentInChildren<FX_Anim_Sync>().StartRun();
            }
            else GetComponentInChildren<FX_Anim_Sync>().EndRun();
        }
        else
        {
            Running = false;
            GetComponentInChildren<FX_Anim_Sync>().EndRun();
        }

        



    }
    private void LateUpdate()
    {
      
    }
    /// <summary>
    /// Between waves it waits 1 s plus the saved Robot_Flegm value (a flegm of 0.5 gives 1.5 s). A
    /// wave is emitted after each wait even if movement stopped during it, Low in stealth and
    /// Middle otherwise, 2 units below the robot. The loop ends when movement is zero or input is
    /// off, and it clears the handle so Move can start it again.
    /// </summary>
    IEnumerator LaunchWave()
    {
        while (movement.magnitude > 0 && UserInput)
        {
            yield return new WaitForSeconds(1f + GameData_Saver.Instance.LocalProgressData.Robot_Flegm);
            if (Pool != null)
            {
                if (InStealth)
                {
                    Pool.LaunchSoundWave(WaveType.Low, transform.position - new Vector3(0f, 2, 0));
                }
                else
                {
                    Pool.LaunchSoundWave(WaveType.Middle, transform.position - new Vector3(0f, 2, 0));
                }
            }
        }
        SoundWaveCora = null;
    }
    void Jump()
    {

        // Marks the robot as falling at once, before the ground check in the base class notices.
        Falling = true;
        thisRigidbody.AddForce(Vector3.up * ForceOfJump, ForceMode.Impulse);
        if (!ThisAnimator.GetCurrentAnimatorStateInfo(0).IsTag("Falling"))
        {
            ThisAnimator.SetBool("JumpB", true);
        }
        // Arms the forward air push that ForwardJump spends.
        CanMakeDoubleJump = true;

    }

    void ForwardJump()
    {
        CanMakeDoubleJump = false;
        // Adds a forward impulse of 5 and clears CanMakeDoubleJump.
        thisRigidbody.AddForce(transform.forward * 5, ForceMode.Impulse);
    }
    /// <summary>
    /// Called by the base CheckLeg and CounterInAir.
    /// </summary>
    public override void LowerSpeed()
    {
        speed = 4;

    }
    public override void StandartSpeed()
    {
        speed = 9;
    }
    private void OnTriggerEnter(Collider other)
    {
        // Spike: plays "Dead", pins the robot to the spike's first child, disables the camera
        // follow and wall-clip components, and ragdolls after 1 s. "Flustula" adds flegm, and
        // "AntiFlegma" drops both hands.
        if (other.CompareTag("Spike"))
        {
           
       
            ThisAnimator.Play("Dead");
            DisableInput();
            DeathSpike = other.transform.GetChild(0);
            GameObject.FindGameObjectWithTag("Camera").GetComponent<FreeLookCam>().enabled = false;
            GameObject.FindGameObjectWithTag("Camera").GetComponent<ProtectCameraFromWallClip>().enabled = false;
            DeadConnected = true;
            Invoke("GoRagdollNow", 1f);
        }
        else if (other.CompareTag("Flustula"))
        {
            GetComponentInChildren<Flegma_Controller>().AddFlegm();
        }
         else if (other.CompareTag("AntiFlegma"))
        { 
            EmptyHand(1);
            EmptyHand(2);
        }

    }
    /// <summary>
    /// Also reached from the base Update when a fall covers more than 20 units. It resets saved
    /// flegm to 0 before reloading the save, then returns objects to their parents, shows the death
    /// screen and ragdolls.
    /// </summary>
    public void GoRagdollNow()
    {
        EmptyHand(1);
        EmptyHand(2);
        GameData_Saver.Instance.LocalProgressData.Robot_Flegm = 0;
        GameData_Saver.Instance.Load();
        DisableInput();
        Objects_Database.Instance.ReturnParent();
        Canvas_Director.instance.ShowDeathScreen();
        Camera_Follow.NoGlitch();
        GoRagdoll();

    }
    public void DenyAnimation()
    {
        ThisAnimator.SetTrigger("Deny");
    }
    public void ElectroShock()
    {
        ThisAnimator.SetTrigger("Electricity");
    }
    /// <summary>
    /// True when at least one hand is free; false only when both are filled.
    /// </summary>
    public bool AreHandsEmpty()
    {
        if (!L_Hand_Filled || !R_Hand_Filled)
        {
            return true;
        }
        else return false;
    }
    /// <summary>
    /// Stops the robot and turns input off until PutInHand finishes. The flag and torch pose are
    /// set right away for the first free hand. With both hands full a deny animation plays, but the
    /// pickup trigger and coroutine still run.
    /// </summary>
    public void PlaceObject(Transform Object)
    {
        thisRigidbody.velocity = Vector3.zero;
        DisableInput();

        if (!L_Hand_Filled)
        {
            L_Hand_Filled = true;
            ThisAnimator.SetBool("Torch", true);
          
        }
        else if (!R_Hand_Filled)
        {
            R_Hand_Filled = true;          
            ThisAnimator.SetBool("TorchR", true);
          
        }
        else DenyAnimation();

        ThisAnimator.SetTrigger("PickUp");
       
        StartCoroutine(PutInHand(Object));
      
        
    }
    public void ShowCarma()
    {
        ThisAnimator.SetTrigger("Carma");
        GetComponent<AudioSource>().Play();
    }
    
    /// <summary>
    /// After 0.5 s the object is parented to the first holder that has only one child. If neither
    /// is free and the object has no parent, Lose is called on it. Input is turned back on in every
    /// case.
    /// </summary>
    IEnumerator PutInHand(Transform Obj)
    {
      
        yield return new WaitForSeconds(0.5f);

        if (HandHolderLeft.childCount == 1)
        {
            Obj.transform.SetParent(HandHolderLeft);
            if (Obj.GetComponent<CommonObject>().ActivatableObject)
            {
                Canvas_Director.instance.ShowLActivateTip();
            }
            WhatObjectInHand.instance.ShowObjectsInHands();
            Obj.GetComponent<CommonObject>().Picked("L");
        }
        else if (HandHolderRight.childCount == 1)
        {
            Obj.transform.SetParent(HandHolderRight);
            if (Obj.GetComponent<CommonObject>().ActivatableObject)
            {
                Canvas_Director.instance.ShowRActivateTip();
            }
            WhatObjectInHand.instance.ShowObjectsInHands();
            Obj.GetComponent<CommonObject>().Picked("R");
        }
        if (Obj.transform.parent == null)
        {
            Obj.GetComponent<CommonObject>().Lose();
        }
        UserInput = true;
    }
    /// <summary>
    /// Puts an object straight into a hand with no animation and no input change: "R" means right
    /// and any other string means left. The animator is fetched here when ThisAnimator is not set
    /// yet.
    /// </summary>
    public void PlaceObject(Transform Obj,string Hand)
    {
        if (Hand == "R")
        {
            R_Hand_Filled = true;
            if (ThisAnimator == null)
            {
                ThisAnimator = GetComponentInChildren<Animator>();
            }
            ThisAnimator.SetBool("TorchR", true);
            Obj.transform.SetParent(HandHolderRight);
            if (Obj.GetComponent<CommonObject>().ActivatableObject)
            {
                Canvas_Director.instance.ShowRActivateTip();
            }
            Obj.GetComponent<CommonObject>().Picked("R");
        }
        else
        {
            L_Hand_Filled = true;
            if (ThisAnimator == null)
            {
                ThisAnimator = GetComponentInChildren<Animator>();
            }
            ThisAnimator.SetBool("Torch", true);
            Obj.transform.SetParent(HandHolderLeft);
            if (Obj.GetComponent<CommonObject>().ActivatableObject)
            {
                if (Canvas_Director.instance != null)
                {
                    Canvas_Director.instance.ShowLActivateTip();
                }
            }
            Obj.GetComponent<CommonObject>().Picked("L");
        }
        
        
    }
    /// <summary>
    /// Sets the filled flags for any holder that has a second child. Each held object is then told
    /// the next location (right first, then left) and dropped. "FromLab" is replaced by the saved
    /// return location from the labyrinth.
    /// </summary>
    public void GiveLocationToObjects(string NextLocaName)
    {
        if (HandHolderRight.childCount > 1)
        {
            R_Hand_Filled = true;
        }
        if (HandHolderLeft.childCount > 1)
        {
            L_Hand_Filled = true;
        }

       
            if (R_Hand_Filled)
            {
            if (NextLocaName == "FromLab")
            {
                HandHolderRight.GetChild(1).GetComponent<CommonObject>().OnLocationChange(GameData_Saver.Instance.LocalProgressData.ReturnLocationFromLabyrinth);
            }
            else
            HandHolderRight.GetChild(1).GetComponent<CommonObject>().OnLocationChange(NextLocaName);
            EmptyHand(2);
            }
        
       
            if (L_Hand_Filled)
            {
            if (NextLocaName == "FromLab")
            {
                HandHolderLeft.GetChild(1).GetComponent<CommonObject>().OnLocationChange(GameData_Saver.Instance.LocalProgressData.ReturnLocationFromLabyrinth);
            }
            else
                HandHolderLeft.GetChild(1).GetComponent<CommonObject>().OnLocationChange(NextLocaName);
            EmptyHand(1);
            }

    }
    public void AddDamage()
    {
        GetComponentInChildren< Flegma_Controller>().AddFlegm();
    }
    public void AddGaikaEffect()
    {
        ThisAnimator.SetTrigger("Yellow");
    }
    /// <summary>
    /// Plays the red hit trigger and passes the amount on; the parameterless overload adds flegm
    /// without the trigger.
    /// </summary>
    public void AddDamage(float HowMuch)
    {
        ThisAnimator.SetTrigger("Red");
        GetComponentInChildren<Flegma_Controller>().AddFlegm(HowMuch);
    }
    private void OnParticleCollision(GameObject other)
    {
        // Limits particle damage to one hit per 0.8 s, however many particles collide.
        if (Ping)
        {
            Ping = false;
            ThisAnimator.SetTrigger("Red");
            Flegma_Controller.instance.AddFlegm();
            Invoke("PingParticles", 0.8f);
        }
       
    }
    public void PingParticles()
    {
        Ping = true;
    }
    /// <summary>
    /// Drops both hands, moves the LabyrinthSpawn marker here and saves it, plays "Trans" and
    /// raises TransCam's priority to 15 so Cinemachine prefers it over lower-priority cameras.
    /// </summary>
    public void LoadingLabyrinthNow()
    {
        DisableInput();
        EmptyHand(1);
        EmptyHand(2);
        GameObject.FindGameObjectWithTag("LabyrinthSpawn").transform.position = transform.position;
        GameObject.FindGameObjectWithTag("LabyrinthSpawn").GetComponent<LabyrinthSpawn>().SaveSpawnLab();
        ThisAnimator.SetTrigger("Trans");
        TransCam.m_Priority = 15;
    }
    /// <summary>
    /// Same spawn bookkeeping as LoadingLabyrinthNow, without touching input, animation or the
    /// camera.
    /// </summary>
    public void LoadingLabyrinthTakenByTV()
    {
        EmptyHand(1);
        EmptyHand(2);
        GameObject.FindGameObjectWithTag("LabyrinthSpawn").transform.position = transform.position;
        GameObject.FindGameObjectWithTag("LabyrinthSpawn").GetComponent<LabyrinthSpawn>().SaveSpawnLab();
    }
    public void AllowLoadLabyrinth()
    {
        Instantiate(LabyrinthLoader, transform.position, Quaternion.identity);
    }
}
