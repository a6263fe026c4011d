/*
 * Spins the object every frame about its local RotationAxis by speed times frame time.
 */
using UnityEngine;

public class ObjTransformer : MonoBehaviour
{
    public Vector3 RotationAxis;
    public float speed;

    void Start()
    {

    }

    void Update()
    {
        transform.RotateAroundLocal(RotationAxis, Time.deltaTime * speed);
    }
}
