/*
 * Hides or reveals a group of objects together. FadeOut starts the cutout fade on every
 * CutoutMaterialNear and switches the listed mesh renderers off at once; FadeIn reverses both.
 */
using UnityEngine;

public class CutoutManager : MonoBehaviour
{
    public CutoutMaterialNear[] RenderToFade;
    public MeshRenderer[] RenderToDisable;
    public GameObject[] ObjToDisable;    
    public float MaxDistance;

    public void FadeOut()
    {
        foreach (CutoutMaterialNear Render in RenderToFade)
        {
            Render.Start_Out_Cora();
        }
        foreach (MeshRenderer MR in RenderToDisable)
        {
            MR.enabled = false;
        }
    }
    public void FadeIn()
    {
        foreach (CutoutMaterialNear Render in RenderToFade)
        {
            Render.Start_In_Cora();
        }
        foreach (MeshRenderer MR in RenderToDisable)
        {
            MR.enabled = true;
        }
    }

    void Update()
    {
        
    }
}
