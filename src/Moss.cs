/*
 * Swings this renderer's "_Parallax" shader value up to 0.08 and back down to about 0.01 forever,
 * with two coroutines starting each other in turn. Values go through a MaterialPropertyBlock, so
 * only this renderer changes and the shared material does not.
 */
using UnityEngine;
using System.Collections;

public class Moss : MonoBehaviour
{
    private Renderer Render;
    private float valueOffset = 0;
    MaterialPropertyBlock Block;
    void Start()
    {
        Block = new MaterialPropertyBlock();
        Render = GetComponent<Renderer>();
        Render.GetPropertyBlock(Block);
        Block.SetFloat("_Parallax", 0.01f);
        Render.SetPropertyBlock(Block);
        StartCoroutine(FadeIn());
    }

    private IEnumerator FadeIn()
    {
        while (Block.GetFloat("_Parallax") < 0.08f)
        {
            yield return new WaitForSeconds(0.001f);
            // Steps are 0.0008 per wait, and the wait resumes at most once per frame, so rising
            // from 0 to 0.08 takes about 100 frames.
            valueOffset += 0.0008f;
            Block.SetFloat("_Parallax", valueOffset);
            Render.SetPropertyBlock(Block);
            // Reading the block back keeps the loop condition in step with what the renderer now
            // holds.
            Render.GetPropertyBlock(Block);
        }
        StartCoroutine(FadeOut());
        
    }
    private IEnumerator FadeOut()
    {
        while (Block.GetFloat("_Parallax") > 0.01f)
        {
            yield return new WaitForSeconds(0.001f);
            valueOffset -= 0.0008f;
            Block.SetFloat("_Parallax", valueOffset);
            Render.SetPropertyBlock(Block);
            Render.GetPropertyBlock(Block);
        }
        StartCoroutine(FadeIn());

    }
}
