using System;
using UnityEngine;

/// <summary>
/// A running IceTimer. Dispose cancels it; a finished timer is disposed by itself.
/// </summary>
public class TimerObj : IDisposable
{
    private float interval;
    private int repeat;
    private Action onTick;
    private Action onComplete;
    private bool ignoreTimeScale;
    private float nextTime;
    private int count;

    internal bool disposed;

    internal TimerObj(float interval, int repeat, Action onTick, Action onComplete, bool ignoreTimeScale)
    {
        this.interval = interval;
        this.repeat = repeat;
        this.onTick = onTick;
        this.onComplete = onComplete;
        this.ignoreTimeScale = ignoreTimeScale;
        nextTime = Now + interval;
    }

    private float Now
    {
        get { return ignoreTimeScale ? Time.realtimeSinceStartup : Time.time; }
    }

    internal void Update()
    {
        if (disposed || Now < nextTime)
        {
            return;
        }
        nextTime += interval;
        count++;
        // Marked done before the callbacks run, so one that throws is not called again.
        bool last = count == repeat;
        disposed = last;
        if (onTick != null)
        {
            onTick();
        }
        if (last && onComplete != null)
        {
            onComplete();
        }
    }

    public void Dispose()
    {
        disposed = true;
    }
}
