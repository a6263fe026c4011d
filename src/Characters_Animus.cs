using UnityEngine;

/// <summary>
/// Has no behaviour; its empty Update is still called every frame.
/// </summary>
public class Characters_Animus : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
