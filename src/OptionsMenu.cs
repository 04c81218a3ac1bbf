/*
 * Passes slider values to the MusicVolume and SFXVolume parameters exposed on the master audio
 * mixer.
 */
using UnityEngine;
using UnityEngine.Audio;

public class OptionsMenu : MonoBehaviour
{
    public AudioMixer audioMixerMaster;

    public void setMusicVolume(float volume)
    {
        audioMixerMaster.SetFloat("MusicVolume", volume);
    }

    public void setSFXVolume(float volume)
    {
        audioMixerMaster.SetFloat("SFXVolume", volume);
    }
}
