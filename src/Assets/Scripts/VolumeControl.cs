/*
 * Passes a sound level straight to the mixer's exposed masterVol parameter.
 */
using UnityEngine;
using UnityEngine.Audio;

public class VolumeControl : MonoBehaviour
{
    public AudioMixer masterMixer;

    public void VolumeController(float soundLevel)
    {
        masterMixer.SetFloat("masterVol", soundLevel);
    }
}
