/*
 * Wraps a game object's AudioSource for sound effects, gated by one static on/off flag,
 * VolumeAudio. The flag starts false, so sources play muted until Initialize(true) or
 * ChangeAllVolumeAudio(true). Static helpers find every AudioFx in the scene to pause, resume or
 * apply a new flag. Muting stores the last audible volume per instance, so it can be restored on
 * unmute. Without an AudioSource, clips fall back to one-shot playback at the object's position.
 */
using System;
using UnityEngine;

public class AudioFx : MonoBehaviour
{
    public static bool VolumeAudio { get; private set; }

    private bool isPaused;
    private float defaultVolume = 1.0f;
    public static void Initialize(bool volumeAudio)
    {
        VolumeAudio = volumeAudio;
    }

    public static void PauseAll()
    {
        AudioFx[] sounds = FindObjectsOfType(typeof(AudioFx)) as AudioFx[];
        foreach (AudioFx sound in sounds)
        {
            sound.Pause();
        }
    }

    public static void UnpauseAll()
    {
        AudioFx[] sounds = FindObjectsOfType(typeof(AudioFx)) as AudioFx[];
        foreach (AudioFx sound in sounds)
        {
            sound.Unpause();
        }
    }

    public void Pause()
    {
        // Marks only sources that were actually playing, so Unpause restarts just those.
        if (audio != null && audio.isPlaying)
        {
            this.isPaused = true;
            audio.Pause();
        }
    }

    public void Unpause()
    {
        if (audio != null && this.isPaused)
        {
            this.isPaused = false;
            audio.Play();
        }
    }

    /// <summary>
    /// defVolume -1 means keep the stored volume. Example: volume 0.6 and disable store 0.6 and set
    /// 0; a later enable sets 0.6 again.
    /// </summary>
    public void SetVolumeSound(bool enable, float defVolume = -1)
    {
        if (audio != null)
        {
            if (enable)
            {
                if (defVolume != -1)
                    this.defaultVolume = defVolume;
                audio.volume = this.defaultVolume;
            }
            else
            {
                // A source muted already keeps the volume saved before.
                if (audio.volume != 0)
                    this.defaultVolume = audio.volume;
                audio.volume = 0;
            }
        }
    }

    public void PlayAudioSource(AudioClip clip = null, Action onComplete = null)
    {
        if (audio != null)
        {
            if (audio.enabled)
            {
                if (clip != null)
                    audio.clip = clip;
                // Passing the current volume means an enabled flag keeps the source at the volume
                // it already has, while a disabled flag mutes it.
                this.SetVolumeSound(VolumeAudio, audio.volume);
                if (onComplete != null)
                    StartCoroutine(audio.PlayClip(audio.clip, onComplete));
                else
                    audio.Play();
            }
        }
        else if (clip != null)
        {
            this.PlayAudioClip(clip);
        }
    }

    public static void PlayAudioSource(GameObject gameObject, AudioClip clip = null)
    {
        if (gameObject.audio != null)
        {
            if (clip != null)
                gameObject.audio.clip = clip;
            // This static form sets volume to 1 or 0 directly and leaves any instance's stored
            // volume alone.
            gameObject.audio.volume = VolumeAudio ? 1 : 0;
            gameObject.audio.Play();
        }
        else if (clip != null)
        {
            PlayAudioClip(gameObject, clip);
        }
    }

    public void StopAudioSource()
    {
        if (audio != null)
        {
            audio.Stop();
        }
    }

    public void PlayAudioClip(AudioClip clip)
    {
        AudioSource.PlayClipAtPoint(clip, this.transform.position, (VolumeAudio ? 1.0f : 0.0f));
    }

    public static void PlayAudioClip(GameObject gameObject, AudioClip clip)
    {
        AudioSource.PlayClipAtPoint(clip, gameObject.transform.position, (VolumeAudio ? 1.0f : 0.0f));
    }

    public virtual void OnVolumeAudioChanged(bool enable)
    {
        SetVolumeSound(enable);
    }

    public static void ChangeAllVolumeAudio(bool volumeAudio)
    {
        // The flag is set before notifying, so overrides of OnVolumeAudioChanged read the new
        // value.
        VolumeAudio = volumeAudio;
        var audios = (AudioFx[])FindObjectsOfType(typeof(AudioFx));
        foreach (AudioFx sound in audios)
        {
            sound.OnVolumeAudioChanged(VolumeAudio);
        }
    }
}
