/*
 * Adds AudioSource helpers: direct clip play, a coroutine that calls onComplete once playback
 * stops, and a linear fade-out.
 */
using UnityEngine;
using System.Collections;
using System;

public static class AudioSourceExtensions
{
    public static void PlayClip(this AudioSource audioSource, AudioClip clip)
    {
        audioSource.clip = clip;
        audioSource.Play();
    }

    public static IEnumerator PlayClip(this AudioSource audioSource, AudioClip clip, Action onComplete)
    {
        audioSource.PlayClip(clip);
        while (audioSource.isPlaying)
        {
            yield return null;
        }
        onComplete();
    }

    public static IEnumerator FadeOut(this AudioSource audioSource, AudioClip clip, float duration, Action onComplete)
    {
        audioSource.PlayClip(clip);

        var startingVolume = audioSource.volume;

        while (audioSource.volume > 0)
        {
            // Example: starting volume 1 and duration 2 lower the volume 0.5 per second.
            audioSource.volume -= Time.deltaTime * startingVolume / duration;
            yield return null;
        }

        onComplete();
    }
}
