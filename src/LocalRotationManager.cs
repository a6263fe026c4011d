using UnityEngine;

public class LocalRotationManager : MonoBehaviour
{
    public Vector3 Axis;
    public float Speed;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Spins about Axis in local space at Speed degrees per second.
        transform.Rotate(Axis, Speed*Time.deltaTime);
    }
}
