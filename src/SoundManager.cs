/*
 * Wraps this object's AudioSource: PlaySFX layers one-shot clips, while PlaySound replaces the
 * source's clip and restarts it.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public static SoundManager instance { get; private set; }
    private AudioSource source;

    private void Awake()
    {
        // The most recently awakened instance wins.
        instance = this;
        source = GetComponent<AudioSource>();
    }

    public void PlaySFX(AudioClip sound)
    {
        source.PlayOneShot(sound);
    }

    public void PlaySound(AudioClip sound)
    {
        source.clip = sound;
        source.Play();
    }

    public void StopSound()
    {
        source.Stop();
    }
}
