using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using Object = UnityEngine.Object;

Player.Boot();
for (string line; !Player.Done && (line = Console.ReadLine()) != null;)
{
    try
    {
        Player.Run(line);
    }
    catch (Exception e)
    {
        Console.WriteLine(e.Message);
    }
}

// The part of the Unity player: loads the scenes, turns commands into input a frame at a time, and tells the screen in words.
public static class Player
{
    static bool holding, quit;

    // Ended by `quit` or Application.Quit.
    public static bool Done => quit || PlayerLoop.QuitRequested;

    // Registers the scenes and prefabs and opens the menu scene.
    public static void Boot()
    {
        PlayerLoop.Reset();
        holding = quit = false;
        PlayerLoop.RegisterScene("Main", MainScene.Build);
        PlayerLoop.RegisterScene("Game", RaceScene.Build);
        Prefabs.Register();
        Application.LoadLevel("Main");
        PlayerLoop.RunFrame();
    }

    // One command line; runs at least one frame; prints and returns what the command tells.
    public static string Run(string line)
    {
        string[] w = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        string arg = w.Length > 1 ? w[1].Trim() : "", output = "";
        int frames = 1;
        switch (w.Length > 0 ? w[0] : "")
        {
            case "":
                break;
            case "frames":
                frames = arg == "" ? 1 : int.Parse(arg);
                break;
            case "click":
                GameObject go = Find(arg);
                if (go == null || !UICamera.Click(go)) output = "no live button " + arg + "\n";
                break;
            case "tap":
                Finger(TouchPhase.Began);
                Input.PressMouseButton(0);
                Frame();
                Finger(TouchPhase.Ended);
                Input.ReleaseMouseButton(0);
                break;
            case "hold":
                holding = arg == "on";
                Finger(holding ? TouchPhase.Began : TouchPhase.Ended);
                if (holding) Input.PressMouseButton(0);
                else Input.ReleaseMouseButton(0);
                break;
            case "tilt":
                Vector3 a = Input.acceleration;
                Input.acceleration = new Vector3(a.x, float.Parse(arg, CultureInfo.InvariantCulture), a.z);
                break;
            case "key":
                Input.PressKey(Enum.Parse<KeyCode>(arg, true));
                break;
            case "gui":
                GUI.Press(arg);
                break;
            case "native":
                string[] n = arg.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
                GameObject target = GameObject.Find(n[0]);
                if (target == null) output = "no live object " + n[0] + "\n";
                else target.SendMessage(n[1], n.Length > 2 ? n[2] : null);
                break;
            case "add":
                Type type = typeof(MainMenu).Assembly.GetType(arg);
                if (type == null) output = "no component " + arg + "\n";
                else new GameObject(arg).AddComponent(type);
                break;
            case "look":
                output = Look();
                break;
            case "where":
                output = Where(arg);
                break;
            case "quit":
                quit = true;
                frames = 0;
                break;
            default:
                output = "unknown command " + w[0] + "\n";
                break;
        }
        Console.Write(output);
        for (int i = 0; i < frames; i++) Frame();
        return output;
    }

    // The screen in words: every live dialog (BaseUI) with what lies under it indented, every live button
    // (an enabled collider, as a touch would hit it), image (UISprite) and label (UILabel) with its text;
    // each named by its path below its dialog, as `click` takes it.
    public static string Look()
    {
        List<string> lines = new List<string>();
        foreach (Transform r in Roots()) Look(r, "", "", lines);
        StringBuilder sb = new StringBuilder();
        for (int i = 0, n; i < lines.Count; i += n)
        {
            for (n = 1; i + n < lines.Count && lines[i + n] == lines[i]; n++) ;
            sb.Append(lines[i] + (n > 1 ? " (x" + n + ")" : "") + "\n");
        }
        return sb.ToString();
    }

    static void Look(Transform t, string pad, string path, List<string> lines)
    {
        GameObject g = t.gameObject;
        if (!g.active) return;
        path += g.name;
        if (g.GetComponent<BaseUI>() != null)
        {
            lines.Add(pad + "dialog " + g.name);
            pad += "  ";
            path = "";
        }
        Collider c = g.GetComponent<Collider>();
        UISpriteAnimation frame = g.GetComponent<UISpriteAnimation>();
        if (c != null && c.enabled) lines.Add(pad + "button " + path + (frame != null ? " (frame " + frame.currentFrame + ")" : ""));
        if (g.GetComponent<UISprite>() != null) lines.Add(pad + "image " + path);
        UILabel l = g.GetComponent<UILabel>();
        if (l != null) lines.Add(pad + "label " + path + ": " + l.text);
        foreach (Transform child in t) Look(child, pad, path == "" ? "" : path + "/", lines);
    }

    // Position of the object NAME (or path "A/B") and whether it is live.
    public static string Where(string name)
    {
        GameObject g = Find(name);
        return g == null ? "no object " + name + "\n" : name + " at " + g.transform.position + (Live(g) ? ", live" : ", not live") + "\n";
    }

    // The object NAME, or the one at the end of a path "A/B": a live one with an enabled collider first, then a live
    // one; of these the last made, which lies on top (a popup over the dialog under it).
    public static GameObject Find(string name)
    {
        string[] path = name.Trim('/').Split('/');
        return Roots().SelectMany(Tree).Where(t => Named(t, path)).Select(t => t.gameObject).Reverse()
            .OrderBy(g => !Live(g) ? 2 : g.GetComponent<Collider>() != null && g.GetComponent<Collider>().enabled ? 0 : 1).FirstOrDefault();
    }

    public static bool Live(GameObject g)
    {
        for (Transform t = g.transform; t != null; t = t.parent)
            if (!t.gameObject.active) return false;
        return true;
    }

    static bool Named(Transform t, string[] path)
    {
        for (int i = path.Length - 1; i >= 0; i--, t = t.parent)
            if (t == null || t.name != path[i]) return false;
        return true;
    }

    static IEnumerable<Transform> Roots() => Object.FindObjectsOfType(typeof(Transform)).Cast<Transform>().Where(t => t.parent == null);

    static IEnumerable<Transform> Tree(Transform t) => new[] { t }.Concat(t.Cast<Transform>().SelectMany(Tree));

    static void Finger(TouchPhase phase)
    {
        Input.mousePosition = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
        Input.touches = new[] { new Touch { phase = phase, position = new Vector2(Screen.width / 2f, Screen.height / 2f) } };
    }

    // One frame; a finger that stays on the screen is stationary in the next.
    static void Frame()
    {
        PlayerLoop.RunFrame();
        Input.touches = new Touch[0];
        if (holding) Finger(TouchPhase.Stationary);
    }
}
