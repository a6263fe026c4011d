/*
 * Orbits this object around FocusObject about its own up axis at RotationSpeed degrees per second.
 */
using UnityEngine;

public class CameraRotate : MonoBehaviour
{
    public float RotationSpeed;
    public Transform FocusObject;
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        transform.RotateAround(FocusObject.position, transform.up, RotationSpeed*Time.deltaTime);
    }
}
