/*
 * At start, frees unreferenced assets and caps the frame rate at 60.
 */
using UnityEngine;

public class TargetFramerate : MonoBehaviour
{
    void Start()
    {
        Resources.UnloadUnusedAssets();
        Application.targetFrameRate = 60;
    }

    void Update()
    {
        
    }
}
