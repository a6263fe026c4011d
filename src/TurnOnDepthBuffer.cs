using UnityEngine;

public class TurnOnDepthBuffer : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Needs a Camera on the same object; it makes the camera render a depth texture that
        // shaders can sample.
        GetComponent<Camera>().depthTextureMode = DepthTextureMode.Depth;
    }
}
