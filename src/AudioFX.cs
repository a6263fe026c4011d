/*
 * A sound asset: Play picks one of its clips at random, sets the given source's volume and a
 * random pitch from 0.5 to 1, then plays it.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "AudioEffect", menuName = "Audio/Effect", order = 1)]
public class AudioFX : ScriptableObject
{
    public AudioClip[] Audio_clip;
    [Range(0f, 1f)]
    public float Volume;

    public void Play(AudioSource Source)
    {
        Source.clip = Audio_clip[Random.Range(0, Audio_clip.Length)];
        Source.volume = Volume;
        Source.pitch = Random.Range(0.5f, 1f);
        Source.Play();
    }
}
