// A plain stand-in for the Unity engine: an animation component holding its states; nothing moves.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine;

public class Animation : Behaviour, IEnumerable
{
    readonly List<AnimationState> states = new List<AnimationState>();

    // Plays the named state and stops the others; false when there is no such state.
    public bool Play(string animation)
    {
        AnimationState s = states.Find(x => x.name == animation);
        if (s != null) foreach (AnimationState x in states) x.enabled = x == s;
        return s != null;
    }

    public IEnumerator GetEnumerator() => states.GetEnumerator();
}

public class AnimationState
{
    public string name;
    public bool enabled;
}
