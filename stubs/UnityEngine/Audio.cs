// A plain stand-in for the Unity engine: sound sources and clips, without output.
namespace UnityEngine;

public enum AudioRolloffMode
{
    Logarithmic,
    Linear
}

public class AudioClip : Object
{
}

public class AudioSource : Behaviour
{
    public AudioClip clip;
    public float volume = 1, pitch = 1;
    public bool loop;
    public AudioRolloffMode rolloffMode;
    public bool isPlaying { get; private set; }
    // The delay is in samples; a source plays during it. Without a clip it plays nothing.
    public void Play(ulong delay = 0) => isPlaying = clip != null;
    public void Stop() => isPlaying = false;
    public void Pause() => isPlaying = false;
}
