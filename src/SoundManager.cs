/*
 * Wraps one IceSoundManager in static methods for a "music" channel and a "sound" channel, storing
 * volume changes in LocalDB. Awake captures the component, clears the sound-off setting on both
 * channels and applies the stored volumes; before it runs every static method does nothing, and
 * with several instances the last Awake wins. The paused flag lets ResumeMusic cancel the delayed
 * re-pause set up by pauseMusic(int).
 */
using UnityEngine;

[RequireComponent(typeof(IceSoundManager))]
public class SoundManager : MonoBehaviour
{
    private static IceSoundManager manager;

    private static bool paused;

    public void Awake()
    {
        manager = GetComponent<IceSoundManager>();
        manager.SetChannelSoundOff(Global.MUSIC, false, false);
        manager.SetChannelSoundOff(Global.SOUND, false, false);

        SetMusicVolume(LocalDB.musicVolume);
        SetSoundVolume(LocalDB.soundVolume);
        // Disabling only stops Unity's per-frame callbacks; the static methods keep using manager.
        enabled = false;
    }

    public static void SetMusicVolume(float volume)
    {
        if (manager != null)
        {
            LocalDB.updateMusicVolume(volume);
            manager.SetChannelVolume(Global.MUSIC, volume);
            // Mathf.Approximately also treats tiny positive volumes as zero, so those pause the
            // channel instead of resuming it.
            if (volume > 0f && !Mathf.Approximately(volume, 0f))
            {
                manager.ResumeAll(Global.MUSIC, volume);
            }
            else
            {
                manager.PauseAll(Global.MUSIC);
            }
        }
    }

    public static void SetSoundVolume(float volume)
    {
        if (manager != null)
        {
            LocalDB.updateSoundVolume(volume);
            manager.SetChannelVolume(Global.SOUND, volume);
            if (volume > 0f && !Mathf.Approximately(volume, 0f))
            {
                manager.ResumeAll(Global.SOUND, volume);
            }
            else
            {
                manager.PauseAll(Global.SOUND);
            }
        }
    }

    public static void ResumeMusic()
    {
        if (manager != null)
        {
            paused = false;
            manager.ResumeAll(Global.MUSIC, LocalDB.musicVolume);
        }
    }

    public static void PlaySound(int name, float volume = -1, bool loop = false, float delayTime = 0.0f)
    {
        if (manager != null)
        {
            // Any negative volume, including the default −1, means use the stored sound volume.
            if (volume < 0){
                volume = LocalDB.soundVolume;
            }
            manager.Play(Global.SOUND, name, loop, volume, 1f, AudioRolloffMode.Linear, delayTime);           
        }
    }
    public static void StopSound(int name) {
        if (manager != null) {
            manager.Stop(Global.SOUND, name);
        }
    }
    public static void PlayMusic(int name, float volume = -1)
    {
        if (manager != null)
        {
            if (volume < 0)
            {
                volume = LocalDB.musicVolume;
            }
            manager.Play(Global.MUSIC, name, true, volume, 1f, AudioRolloffMode.Linear, 0.0f);
        }
    }

    public static void pauseMusic()
    {
        if(manager != null)
        {
            paused = true;
            manager.PauseAll(Global.MUSIC);
        }
    }

    public static void pauseMusic(int name)
    {
        if (manager != null)
        {
            paused = true;
            manager.Pause(Global.MUSIC, name);
            // firstPause is static and never set back, so this delayed second pause is scheduled
            // once per run; the callback pauses only if no ResumeMusic has cleared paused since.
            if (firstPause)
            {
                firstPause = false;
                IceTimer.Start(0.5f, 1, null, () =>
                {
                    if(paused)
                    {
                        manager.Pause(Global.MUSIC, name);
                    }
                }, true);
            }
        }
    }


    private static bool firstPause = true;
}
