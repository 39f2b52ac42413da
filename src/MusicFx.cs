/*
 * Controls background music sources through a static on/off flag, VolumeMusic, which starts false
 * until Initialize or ChangeAllVolumeAudio sets it. Unlike AudioFx, the volume kept for restoring
 * is static and shared. Muting or playing through any MusicFx overwrites the value that every
 * instance restores on unmute. Static helpers pause, resume or re-apply the flag across all
 * MusicFx found in the scene.
 */
using UnityEngine;

public class MusicFx : MonoBehaviour
{
    public static bool VolumeMusic { get; private set; }
    private static float defaultVolume = 1.0f;
    private bool isPaused;

    public static void Initialize(bool volumeMusic)
    {
        VolumeMusic = volumeMusic;
    }

    public void SetVolumeSound(bool enable, float defVolume = -1)
    {
        if (audio != null)
        {
            if (enable)
            {
                if (defVolume != -1)
                    MusicFx.defaultVolume = defVolume;
                audio.volume = MusicFx.defaultVolume;
            }
            else
            {
                // Saves whatever the volume is, 0 included, into the shared value.
                MusicFx.defaultVolume = audio.volume;
                audio.volume = 0;
            }
        }
    }

    public static void PauseAll()
    {
        MusicFx[] sounds = FindObjectsOfType(typeof(MusicFx)) as MusicFx[];
        foreach (MusicFx sound in sounds)
        {
            sound.Pause();
        }
    }

    public static void UnpauseAll()
    {
        MusicFx[] sounds = FindObjectsOfType(typeof(MusicFx)) as MusicFx[];
        foreach (MusicFx sound in sounds)
        {
            sound.Unpause();
        }
    }

    public void Pause()
    {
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

    public static void PlayAudioMusic(GameObject gameObject, AudioClip clip = null, bool loop = true)
    {
        if (gameObject.audio != null)
        {
            if (clip != null)
                gameObject.audio.clip = clip;
            if (MusicFx.VolumeMusic)
            {
                // With music on, the source's current volume becomes the shared default and stays
                // as it is.
                if (MusicFx.defaultVolume != -1)
                    MusicFx.defaultVolume = gameObject.audio.volume;
                gameObject.audio.volume = MusicFx.defaultVolume;
            }
            else
            {
                // A source muted already keeps the volume saved before.
                if (gameObject.audio.volume != 0)
                    MusicFx.defaultVolume = gameObject.audio.volume;
                gameObject.audio.volume = 0;
            }
            // Looping is on by default, which suits tracks that play for a whole scene.
            gameObject.audio.loop = loop;
            gameObject.audio.Play();
        }
        else if (clip != null)
        {
            PlayAudioClip(gameObject, clip);
        }
    }

    public static void PlayAudioClip(GameObject gameObject, AudioClip clip)
    {
        AudioSource.PlayClipAtPoint(clip, gameObject.transform.position, (VolumeMusic ? 1.0f : 0.0f));
    }

    public static void StopAudioMusic(GameObject gameObject)
    {
        if (gameObject.audio != null)
        {
            gameObject.audio.Stop();
        }
    }

    public virtual void OnVolumeMusicChanged(bool enable)
    {
        SetVolumeSound(enable);
    }

    public static void ChangeAllVolumeAudio(bool volumeMusic)
    {
        // The flag is set before notifying, so each override of OnVolumeMusicChanged sees the new
        // value.
        VolumeMusic = volumeMusic;
        var audios = (MusicFx[])FindObjectsOfType(typeof(MusicFx));
        foreach (MusicFx audio in audios)
        {
            audio.OnVolumeMusicChanged(VolumeMusic);
        }
    }
}
