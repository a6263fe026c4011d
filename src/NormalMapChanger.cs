/*
 * Scrolls this renderer's "_MainTex_ST" vertical offset down at Speed units per second through a
 * per-renderer MaterialPropertyBlock, updating about every 0.01 seconds while the object lives.
 */
using UnityEngine;
using System.Collections;

public class NormalMapChanger : MonoBehaviour
{
    private Renderer Render;
    MaterialPropertyBlock Block;
    private float valueOffset = 0;
    public float Speed;

    private Coroutine Cora;
    float DefSpeed;
    void Start()
    {
        DefSpeed = Speed;
        // An Inspector Speed of 0 becomes 1 so the scroll runs, while DefSpeed keeps the original
        // value.
        if (Speed == 0) { Speed = 1; }

        Block = new MaterialPropertyBlock();
        Render = GetComponent<Renderer>();
        Render.GetPropertyBlock(Block);
        Block.SetVector("_MainTex_ST", new Vector4(2, 2,2,2));
        Render.SetPropertyBlock(Block);
        StartCoroutine(FadeIn());
    }
    private IEnumerator FadeIn()
    {
        while (true)
        {
            // Waits on every pass, so a Speed of 0 pauses the scroll without stalling the frame.
            yield return new WaitForSeconds(0.01f);
            if (Speed != 0)
            {
                Render.GetPropertyBlock(Block);
                // The step is scaled by the last frame's duration, not by the 0.01 s wait; at
                // Speed 2 and 60 fps each update subtracts about 0.033.
                valueOffset -= Speed * Time.deltaTime;
                Block.SetVector("_MainTex_ST", new Vector4(1, 1, 0, valueOffset));
                Render.SetPropertyBlock(Block);
            }
        }

    }
}
