using UnityEngine;

public class AlwaysLookAt : MonoBehaviour
{
    Transform Camera;

    void Start()
    {
        // Requires an object tagged "UICamera" at Start; this object then faces it every frame.
        Camera = GameObject.FindGameObjectWithTag("UICamera").transform;
    }

    // Update is called once per frame
    void Update()
    {
        transform.LookAt(Camera.transform);
    }
}
