/*
 * Switches a character between an animated body and a physics-driven one. Start caches the child
 * Rigidbodies and BoxColliders and sets the animated state: limbs kinematic, boxes off,
 * NavMeshAgent on. GoRagdoll reverses this by turning off the animator, the root colliders and the
 * agent, then detaching each limb so it falls freely.
 */
using UnityEngine;
using UnityEngine.AI;

public class Ragdoll_Controller : MonoBehaviour
{
    Rigidbody[] ChildRigidbodys;
    BoxCollider[] Boxes;
    // Start is called before the first frame update
    void Start()
    {
        ChildRigidbodys = GetComponentsInChildren<Rigidbody>();
        Boxes = GetComponentsInChildren<BoxCollider>();
        DisableRagdoll();
    }
    public void DisableRagdoll()
    {
        
        // Starts at index 1. GetComponentsInChildren checks this object first, so a Rigidbody on
        // the root itself sits at index 0 and is left as it is.
        for (int i = 1; i < ChildRigidbodys.Length; i++)
        {
            if(!ChildRigidbodys[i].isKinematic)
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
        GetComponent<NavMeshAgent>().enabled = true;
    }
    public void GoRagdoll()
    {
        GetComponentInChildren<Animator>().enabled = false;
        GetComponent<CapsuleCollider>().enabled = false;
        GetComponent<SphereCollider>().enabled = false;
        GetComponent<NavMeshAgent>().enabled = false;

        for (int i = 1; i < ChildRigidbodys.Length; i++)
        {
            if (ChildRigidbodys[i].isKinematic)
            {
                
                ChildRigidbodys[i].isKinematic = false;
                ChildRigidbodys[i].transform.SetParent(null);
            }
        }
        for(int i = 0; i < Boxes.Length; i ++)
        {
            Boxes[i].enabled = true;
        }
    }
    // Update is called once per frame
    void Update()
    {
        
    }
}
