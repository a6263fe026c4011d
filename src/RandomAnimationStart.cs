/*
 * Starts the named clip on the given Animator layer at a random normalized time, so copies don't
 * move in sync.
 */
using UnityEngine;

public class RandomAnimationStart : MonoBehaviour
{
    public string ClipName;
    public int LayerIndex;
    void Start()
    {
        GetComponent<Animator>().Play(ClipName, LayerIndex, Random.Range(0f, 1f));
    }

    void Update()
    {
        
    }
}
