using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays clips on named channels. Names are compared without case, so "Music" and "music" are one
/// channel. Each clip index of a channel plays on its own AudioSource on this object; a channel
/// missing from the inspector list is made on first use, without clips.
/// </summary>
public class IceSoundManager : MonoBehaviour
{
    [Serializable]
    public class Channel
    {
        public string name;
        public AudioClip[] clips = new AudioClip[0];

        [NonSerialized] internal float volume = 1f;
        [NonSerialized] internal bool soundOff;
        [NonSerialized] internal Dictionary<int, AudioSource> sources = new Dictionary<int, AudioSource>();
        [NonSerialized] internal List<AudioSource> paused = new List<AudioSource>();
    }

    public Channel[] channels = new Channel[0];

    private Dictionary<string, Channel> channelMap;

    public void SetChannelVolume(string channel, float volume)
    {
        Channel ch = GetChannel(channel);
        ch.volume = volume;
        foreach (AudioSource source in ch.sources.Values)
        {
            source.volume = volume;
        }
    }

    /// <summary>
    /// A channel that is sound-off plays and resumes nothing. With pause, its sources are paused
    /// (off) or resumed (on) at once.
    /// </summary>
    public void SetChannelSoundOff(string channel, bool soundOff, bool pause)
    {
        Channel ch = GetChannel(channel);
        if (soundOff && pause)
        {
            PauseAll(channel);
        }
        ch.soundOff = soundOff;
        if (!soundOff && pause)
        {
            ResumeAll(channel, ch.volume);
        }
    }

    public void Play(string channel, int clip, bool loop, float volume, float pitch, AudioRolloffMode rolloff, float delay = 0f)
    {
        Channel ch = GetChannel(channel);
        if (ch.soundOff)
        {
            return;
        }
        AudioSource source = GetSource(ch, clip);
        source.loop = loop;
        source.volume = volume;
        source.pitch = pitch;
        source.rolloffMode = rolloff;
        ch.paused.Remove(source);
        // The delay of Play is counted in samples at 44.1 kHz.
        source.Play((ulong)(delay * 44100));
    }

    public void Stop(string channel, int clip)
    {
        Channel ch = GetChannel(channel);
        AudioSource source;
        if (ch.sources.TryGetValue(clip, out source))
        {
            ch.paused.Remove(source);
            source.Stop();
        }
    }

    public void Pause(string channel, int clip)
    {
        Channel ch = GetChannel(channel);
        AudioSource source;
        if (ch.sources.TryGetValue(clip, out source) && source.isPlaying)
        {
            source.Pause();
            ch.paused.Add(source);
        }
    }

    public void PauseAll(string channel)
    {
        foreach (int clip in GetChannel(channel).sources.Keys)
        {
            Pause(channel, clip);
        }
    }

    /// <summary>
    /// Resumes, at the given volume, the sources that Pause or PauseAll stopped.
    /// </summary>
    public void ResumeAll(string channel, float volume)
    {
        Channel ch = GetChannel(channel);
        if (ch.soundOff)
        {
            return;
        }
        foreach (AudioSource source in ch.paused)
        {
            source.volume = volume;
            source.Play();
        }
        ch.paused.Clear();
    }

    private Channel GetChannel(string name)
    {
        if (channelMap == null)
        {
            channelMap = new Dictionary<string, Channel>(StringComparer.OrdinalIgnoreCase);
            foreach (Channel ch in channels)
            {
                channelMap[ch.name] = ch;
            }
        }
        Channel channel;
        if (!channelMap.TryGetValue(name, out channel))
        {
            channel = new Channel();
            channel.name = name;
            channelMap[name] = channel;
        }
        return channel;
    }

    private AudioSource GetSource(Channel ch, int clip)
    {
        AudioSource source;
        if (!ch.sources.TryGetValue(clip, out source))
        {
            source = gameObject.AddComponent<AudioSource>();
            // A clip index past the inspector list plays nothing, as a source without a clip does.
            source.clip = clip < ch.clips.Length ? ch.clips[clip] : null;
            ch.sources[clip] = source;
        }
        return source;
    }
}
