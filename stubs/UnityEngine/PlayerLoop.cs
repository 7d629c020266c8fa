// A plain stand-in for the Unity engine: the player loop, scenes, prefabs and the simulated clock.
using System;
using System.Collections.Generic;

namespace UnityEngine;

// What player/ and the tests drive: scenes, prefabs and one frame at a time.
public static class PlayerLoop
{
    internal class Call
    {
        internal Behaviour target;
        internal string method;
        internal float due, rate;
    }

    internal static readonly List<GameObject> objects = new List<GameObject>();
    internal static readonly List<Behaviour> behaviours = new List<Behaviour>();
    internal static readonly List<Call> invokes = new List<Call>();
    internal static readonly List<Object> doomed = new List<Object>();
    internal static readonly Dictionary<string, Object> prefabs = new Dictionary<string, Object>();
    static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
    internal static bool building;
    internal static string pending;
    internal static AsyncOperation loading;

    public static bool QuitRequested { get; internal set; }

    public static void RegisterScene(string name, Action build) => scenes[name] = build;

    // A prefab is what Resources.Load returns; it is never live, found or updated.
    public static void RegisterPrefab(string path, Object prefab)
    {
        prefabs[path] = prefab;
        if (prefab is not GameObject g) return;
        g.prefab = true;
        foreach (GameObject o in g.Tree(true))
        {
            objects.Remove(o);
            behaviours.RemoveAll(b => b.go == o);
        }
    }

    // One frame: pending scene switch, Starts, FixedUpdate, Update, due Invokes, OnGUI, end-of-frame destroys.
    public static void RunFrame()
    {
        if (pending != null && (loading == null || (loading.progress += 0.25f) >= 1)) Switch(pending);
        for (bool again = true; again;)
        {
            again = false;
            foreach (Behaviour b in behaviours.ToArray())
                if (b.on && !b.started)
                {
                    b.started = again = true;
                    b.Send("Start");
                }
        }
        Each("FixedUpdate");
        Each("Update");
        foreach (Call c in invokes.ToArray())
        {
            if (!c.target) invokes.Remove(c);
            else if (c.due <= Time.time)
            {
                if (c.rate > 0) c.due += c.rate;
                else invokes.Remove(c);
                c.target.Send(c.method);
            }
        }
        Each("OnGUI");
        while (doomed.Count > 0)
        {
            Object[] now = doomed.ToArray();
            doomed.Clear();
            foreach (Object o in now) Object.DestroyImmediate(o);
        }
        Time.frameCount++;
        Time.time += Time.deltaTime;
        Input.Clear();
        GUI.pressed.Clear();
    }

    static void Each(string message)
    {
        foreach (Behaviour b in behaviours.ToArray())
            if (b.on && b.started) b.Send(message);
    }

    // Destroys the roots not kept across loads, builds the scene with messages held, then wakes what it made, in creation order.
    static void Switch(string name)
    {
        pending = null;
        loading = null;
        foreach (GameObject g in objects.ToArray())
            if (g.transform.parent == null && !g.keep) Object.DestroyImmediate(g);
        building = true;
        scenes[name]();
        building = false;
        foreach (Behaviour b in behaviours.ToArray()) b.Refresh();
    }

    // For tests: destroys every object, forgets scenes and prefabs, resets the clock and input.
    public static void Reset()
    {
        while (objects.Count > 0)
            foreach (GameObject g in objects.ToArray()) Object.DestroyImmediate(g);
        invokes.Clear();
        doomed.Clear();
        scenes.Clear();
        prefabs.Clear();
        building = false;
        pending = null;
        loading = null;
        QuitRequested = false;
        Application.targetFrameRate = -1;
        Time.time = 0;
        Time.frameCount = 0;
        Input.Clear();
        Input.acceleration = Input.mousePosition = Vector3.zero;
        Input.touches = new Touch[0];
        GUI.pressed.Clear();
    }
}

// The simulated clock: a frame lasts 1 / Application.targetFrameRate seconds (1/40 when unset).
public static class Time
{
    public static float time { get; internal set; }
    public static int frameCount { get; internal set; }
    public static float deltaTime => 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 40);
    public static float fixedDeltaTime => deltaTime;
    public static float realtimeSinceStartup => time;
}

public class AsyncOperation
{
    public float progress { get; internal set; }
}
