using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Calls onTick every interval seconds, repeat times, and onComplete with the last tick. The timers
/// are run by one behaviour, made on first use and kept across scene loads.
/// </summary>
public sealed class IceTimer
{
    IceTimer(){}

    private static Runner runner;

    public static TimerObj Start(float interval, int repeat, Action onTick, Action onComplete, bool ignoreTimeScale)
    {
        if (!runner)
        {
            GameObject obj = new GameObject("IceTimer");
            runner = obj.AddComponent<Runner>();
            UnityEngine.Object.DontDestroyOnLoad(obj);
        }
        TimerObj timer = new TimerObj(interval, repeat, onTick, onComplete, ignoreTimeScale);
        runner.timers.Add(timer);
        return timer;
    }

    private class Runner : MonoBehaviour
    {
        public List<TimerObj> timers = new List<TimerObj>();

        void Update()
        {
            timers.RemoveAll(t => t.disposed);
            // A copy, because callbacks start and cancel timers.
            foreach (TimerObj timer in timers.ToArray())
            {
                timer.Update();
            }
        }
    }
}
