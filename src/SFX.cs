/*
 * A singleton that plays one-shot sound effects through an AudioSource it adds to itself. Clips
 * are looked up by type in an SFXData asset loaded from Resources.
 */
using UnityEngine;

public class SFX : Singleton<SFX>
{
    public AudioSource audioSource;
    public SFXData settings;

    private void Awake()
    {
        audioSource = gameObject.AddComponent<AudioSource>();

        settings = Resources.Load<SFXData>("SFXSettings");
    }

    public void PlayOneShot(SFXData.Type type)
    {
        PlayOneShot(settings.GetClip(type));
    }

    public void PlayOneShot(AudioClip audioClip)
    {
        // A null or destroyed clip is skipped silently.
        if (!audioClip)
        {
            return;
        }

        audioSource.PlayOneShot(audioClip);
    }
}
