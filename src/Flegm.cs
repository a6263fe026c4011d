/*
 * On every activation the blob plays the slime sound, takes an animation speed between 0.5 and 1,
 * and Rebind restarts the animator from its default state.
 */
using UnityEngine;

public class Flegm : MonoBehaviour
{
    Animator ThisAnim;
    public AudioFX SlimeSound;
    private void OnEnable()
    {
        if (ThisAnim == null)
        {
            ThisAnim = GetComponent<Animator>();
        }

        SlimeSound.Play(GetComponent<AudioSource>());
        ThisAnim.speed = Random.Range(0.5f, 1f);
        ThisAnim.Rebind();
    }
}
