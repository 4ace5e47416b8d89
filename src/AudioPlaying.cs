/*
 * Plays one configured sound clip through the AudioSource found on the same object when asked.
 */
using UnityEngine;

public class AudioPlaying : MonoBehaviour
{
     private AudioSource audioSource;
    public AudioClip soundEffectClip;

       private void Start()
    {
        audioSource = GetComponent<AudioSource>();
        if (audioSource == null)
        {
            Debug.LogError("AudioSource component not found.");
        }
    }

    public void PlayMaskSound()
    {
        // Either missing piece makes the call do nothing, so a missing clip stays silent and logs
        // nothing.
        if (audioSource != null && soundEffectClip != null)
        {
            audioSource.PlayOneShot(soundEffectClip);
        }
    }
}
