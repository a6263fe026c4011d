/*
 * Keeps this object at the offset from ObjectFollow recorded in Start, copying position only, not
 * rotation.
 */
using UnityEngine;

public class Object_Follow : MonoBehaviour
{
    public Transform ObjectFollow;
    private Vector3 Shift;

    void Start()
    {
        Shift = transform.position - ObjectFollow.position;
    }

    void Update()
    {
        transform.position = ObjectFollow.transform.position + Shift;
    }
}
