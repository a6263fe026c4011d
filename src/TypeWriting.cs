using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Has no behaviour; Unity still calls its empty Start and Update.
/// </summary>
public class TypeWriting : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
