// A plain stand-in for the Unity engine: input that player/ sets for the coming frame, and OnGUI buttons.
using System.Collections.Generic;

namespace UnityEngine;

public static class Input
{
    static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
    static readonly HashSet<int> downs = new HashSet<int>(), ups = new HashSet<int>();

    public static Vector3 acceleration { get; set; }
    public static Vector3 mousePosition { get; set; }
    public static Touch[] touches { get; set; } = new Touch[0];

    public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
    public static bool GetMouseButtonDown(int button) => downs.Contains(button);
    public static bool GetMouseButtonUp(int button) => ups.Contains(button);

    // Each of these holds for the next frame only.
    public static void PressKey(KeyCode key) => keys.Add(key);
    public static void PressMouseButton(int button) => downs.Add(button);
    public static void ReleaseMouseButton(int button) => ups.Add(button);

    internal static void Clear()
    {
        keys.Clear();
        downs.Clear();
        ups.Clear();
    }
}

public struct Touch
{
    public Vector2 position;
    public TouchPhase phase;
}

public enum TouchPhase
{
    Began,
    Moved,
    Stationary,
    Ended,
    Canceled
}

public enum KeyCode
{
    Escape = 27,
    Keypad0 = 256,
    Keypad1 = 257,
    Keypad2 = 258,
    Keypad3 = 259,
    Keypad4 = 260,
    KeypadEnter = 271,
    UpArrow = 273,
    DownArrow = 274,
    RightArrow = 275,
    LeftArrow = 276,
    Home = 278,
    Menu = 319
}

public static class GUI
{
    internal static readonly HashSet<string> pressed = new HashSet<string>();

    // True in the frame after player/ pressed the button with this label.
    public static bool Button(Rect position, string text) => pressed.Contains(text);
    public static void Press(string label) => pressed.Add(label);
}
