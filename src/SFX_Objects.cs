/*
 * Groups the gameplay scene's sound objects, an audio source and the level complete and failed
 * clips.
 */
using UnityEngine;

[System.Serializable]
public class SFX_Objects
{
    [Header("Sound Objects")]
    public GameObject Background_SFX;
    public GameObject CoundDownSFX;

    [Header("Result Sounds")]
    public AudioSource FXAudioSource;
    public AudioClip LevelCompleteSFX;
    public AudioClip LevelFailedSFX;
}
