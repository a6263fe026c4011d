/*
 * Makes a renderer's normal-map strength pulse forever. Two coroutines hand off to each other,
 * stepping a shared valueOffset by 0.01 between 1 and 0 and writing it to _BumpScale through a
 * material property block.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AnimatedMoss : MonoBehaviour
{
    Renderer Render;
    public float MaxNormalValue;
    public float MinNormalValue;
    float valueOffset;
    MaterialPropertyBlock Block;
    // Start is called before the first frame update
    void Start()
    {
        Block = new MaterialPropertyBlock();
        Render = GetComponent<Renderer>();
        Render.GetPropertyBlock(Block);
        // Starting at 1 skips FadeIn's loop, so the first pass goes straight to FadeOut, down
        // from the same 1.
        valueOffset = 1;
        Block.SetFloat("_BumpScale", 1);
        Render.SetPropertyBlock(Block);
        StartCoroutine(FadeIn());
    }
    IEnumerator FadeIn()
    {
        while (Block.GetFloat("_BumpScale") < 1)
        {
            // Each wait lasts at least one frame, so a full sweep between 0 and 1 takes about 100
            // frames rather than 0.1 seconds.
            yield return new WaitForSeconds(0.001f);
            valueOffset += 0.01f;
            Block.SetFloat("_BumpScale", valueOffset);
            Render.SetPropertyBlock(Block);
            // Reading the block back lets the loop test see the value just written.
            Render.GetPropertyBlock(Block);
        }
        StartCoroutine(FadeOut());
    }
    IEnumerator FadeOut()
    {
        while (Block.GetFloat("_BumpScale") > 0)
        {
            yield return new WaitForSeconds(0.001f);
            valueOffset -= 0.01f;
            Block.SetFloat("_BumpScale", valueOffset);
            Render.SetPropertyBlock(Block);
            Render.GetPropertyBlock(Block);
        }
        StartCoroutine(FadeIn());
    }
}
