/*
 * Base for robots: caches the animator and ragdoll parts. Each Update checks feet and ground to
 * set leg and fall animator flags and calls the LowerSpeed/StandartSpeed overrides. It records the
 * position where an airborne phase began and ragdolls the Player_Movement when the landing differs
 * by more than 20 units in height. GoRagdoll and DisableRagdoll switch between the animated body
 * and free child rigidbodies.
 */
using System.Collections;
using UnityEngine;
public class Robot_Code : MonoBehaviour
{
    protected Animator ThisAnimator;
    protected bool Falling;
 
    /// <summary>
    /// Handle of the running CounterInAir, so only one runs at a time.
    /// </summary>
    Coroutine Cora;
    public Transform LegPositionLeft;
    public Transform LegPositionRight;
    public Transform MainCastPos;


    /// <summary>
    /// Loops over this start at index 1; the root body is handled through
    /// GetComponent&lt;Rigidbody&gt;() instead.
    /// </summary>
    Rigidbody[] ChildRigidbodys;
    BoxCollider[] Boxes;
    public LayerMask Mask;
    /// <summary>
    /// Set 2 s after Awake, so fall-height tracking ignores the first 2 s.
    /// </summary>
    bool CanDoJumpCheck;
    /// <summary>
    /// Position where the current airborne phase began; Vector3.zero means none is recorded.
    /// </summary>
    Vector3 LastPosition;
    Vector3 FirstNewPosition;
    protected bool Running;
    protected void Awake()
    {
        ThisAnimator = GetComponentInChildren<Animator>();
        ChildRigidbodys = GetComponentsInChildren<Rigidbody>();
        Boxes = GetComponentsInChildren<BoxCollider>();
        DisableRagdoll();
        Invoke("CanDoJumpCheckFun", 2f);
    }
   public void CanDoJumpCheckFun()
    {
        CanDoJumpCheck = true;
    }
    void OnDrawGizmos()
    {


    }
    public virtual void LowerSpeed()
    {

    }
    public virtual void StandartSpeed()
    {

    }

    public  bool IsGrounded()
    {
        Ray cast = new Ray(MainCastPos.position, -Vector3.up);
        // Casts a 0.5-radius sphere downward from MainCastPos for up to 1.5 units against any
        // collider.
        if (Physics.SphereCast(cast, 0.5f , 1.5f))
        {
            return true;
        }
        else return false;
    }
    public void CheckLeg()
    {
        Ray CastLeft = new Ray(LegPositionLeft.position, -Vector3.up);
        Ray CastRight = new Ray(LegPositionRight.position, -Vector3.up);
        // Casts rays 3 units down from each foot. When not falling and exactly one foot is over
        // ground, it sets a leg bool, sets OneLegged only while running, and lowers speed.
        // Otherwise it clears all three bools and calls StandartSpeed, and it does this every
        // frame.
        if (!Falling && Physics.Raycast(CastLeft, 3) && !Physics.Raycast(CastRight, 3))
        {
            ThisAnimator.SetBool("RightLeg", true);
            if (Running)
            {
                ThisAnimator.SetBool("OneLegged", true);
            }
            else
            {
                ThisAnimator.SetBool("OneLegged", false);
            }
            LowerSpeed();
        }
        else if (!Falling && !Physics.Raycast(CastLeft, 3) && Physics.Raycast(CastRight, 3))
        {
            ThisAnimator.SetBool("LeftLeg", true);
            if (Running)
            {
                ThisAnimator.SetBool("OneLegged", true);
            }
            else
            {
                ThisAnimator.SetBool("OneLegged", false);
            }
            LowerSpeed();
        }
        else
        {
            ThisAnimator.SetBool("LeftLeg", false);
            ThisAnimator.SetBool("RightLeg", false);
            ThisAnimator.SetBool("OneLegged", false);
            StandartSpeed();
        }
    }

    protected void Update()
    {
        CheckLeg();
        if (!IsGrounded())
        {
            if (CanDoJumpCheck)
            {
                // Example: leaving the ground at y=30 and landing at y=5 gives |5−30| = 25 > 20,
                // so the robot ragdolls; landing at y=15 gives 15, which clears LastPosition
                // instead.
                if (LastPosition == Vector3.zero)
                {

                    LastPosition = transform.position;
                    FirstNewPosition = Vector3.zero;

                }
            }
            ThisAnimator.SetBool("Falling", true);
            if (Cora == null)
            {
                Cora = StartCoroutine(CounterInAir());
            }
        }
        else
        {
            if (CanDoJumpCheck)
            {
                if (LastPosition != Vector3.zero)
                {
                   FirstNewPosition = transform.position;
                    if (Mathf.Abs( FirstNewPosition.y - LastPosition.y) > 20)
                    {
                        
                        GetComponent<Player_Movement>().GoRagdollNow();
                    }
                    else LastPosition = Vector3.zero;
                }
            }


            // On landing it clears Falling and stops the air counter so the next fall starts from
            // zero.
            if (ThisAnimator.GetBool("Falling"))
            {
                Falling = false;
                ThisAnimator.SetBool("Falling", false);
                StopCoroutine(Cora);
                Cora = null;
            }
        }
    }
    /// <summary>
    /// After 0.1 s, each further 0.1 s in the air adds 0.1. After about 0.7 s total it sets
    /// BadFalling to 1 and lowers speed on every tick; until then BadFalling is 0.
    /// </summary>
    IEnumerator CounterInAir()
    {
        float Counter = 0;
        yield return new WaitForSeconds(0.1f);
        while (!IsGrounded())
        {
            Falling = true;
            yield return new WaitForSeconds(0.1f);
            Counter += 0.1f;
            if (Counter >= 0.7f)
            {
                ThisAnimator.SetFloat("BadFalling", 1);
                LowerSpeed();
            }
            else ThisAnimator.SetFloat("BadFalling", 0);
        }
        Cora = null;
    }
    public void GoRagdoll()
    {
        // Freezes the root and turns off its capsule and animator; disabling the animator also
        // stops the base Update through Player_Movement's check.
        GetComponent<Rigidbody>().isKinematic = true;
        GetComponent<CapsuleCollider>().enabled = false;
        ThisAnimator.enabled = false;
        // Frees each kinematic child body and unparents it so it falls on its own.
        for (int i = 1; i < ChildRigidbodys.Length; i++)
        {
            if (ChildRigidbodys[i].isKinematic)
            {
                ChildRigidbodys[i].isKinematic = false;
                ChildRigidbodys[i].transform.SetParent(null);
            }
        }
        for (int i = 0; i < Boxes.Length; i++)
        {
            Boxes[i].enabled = true;
        }
        if (this is Player_Movement)
        {
            GetComponent<Player_Movement>().DisableInput();
        }
       
        GetComponent<Robot_Determinant>().Death();
    }
    /// <summary>
    /// Makes child bodies kinematic and disables the box colliders. It then resets the second
    /// collected body to local rotation (-90,0,0) at the local origin and gives the root back its
    /// physics, capsule and animator.
    /// </summary>
    public void DisableRagdoll()
    {
        for (int i = 1; i < ChildRigidbodys.Length; i++)
        {
            if (!ChildRigidbodys[i].isKinematic)
            {
                ChildRigidbodys[i].isKinematic = true;
            }
        }
        for (int i = 0; i < Boxes.Length; i++)
        {
            Boxes[i].enabled = false;
        }

        GetComponentsInChildren<Rigidbody>()[1].transform.localEulerAngles = new Vector3(-90, 0, 0);
        GetComponentsInChildren<Rigidbody>()[1].transform.localPosition = Vector3.zero;

        GetComponent<Rigidbody>().isKinematic = false;
        GetComponent<CapsuleCollider>().enabled = true;
        ThisAnimator.enabled = true;

    }


}
