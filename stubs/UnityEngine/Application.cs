// A plain stand-in for the Unity engine: the application, the device, logging, saved preferences and resources.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine;

public static class Application
{
    public static int targetFrameRate { get; set; } = -1;

    // From this machine's culture; Unknown when it names no language.
    public static SystemLanguage systemLanguage
    {
        get
        {
            CultureInfo c = CultureInfo.CurrentCulture;
            return Enum.TryParse((c.IsNeutralCulture ? c : c.Parent).EnglishName.Split(' ')[0], out SystemLanguage l) ? l : SystemLanguage.Unknown;
        }
    }

    public static NetworkReachability internetReachability =>
        NetworkInterface.GetIsNetworkAvailable() ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;

    // The switch happens at the start of the next frame.
    public static void LoadLevel(string name)
    {
        PlayerLoop.pending = name;
        PlayerLoop.loading = null;
    }

    // progress rises over a few frames, then the level is switched.
    public static AsyncOperation LoadLevelAsync(string name)
    {
        PlayerLoop.pending = name;
        return PlayerLoop.loading = new AsyncOperation();
    }

    public static void Quit() => PlayerLoop.QuitRequested = true;

    public static void OpenURL(string url) => Debug.Log("OpenURL " + url);
}

public enum SystemLanguage
{
    Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese,
    Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian,
    Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish,
    Ukrainian, Vietnamese, Unknown
}

public enum NetworkReachability
{
    NotReachable,
    ReachableViaCarrierDataNetwork,
    ReachableViaLocalAreaNetwork
}

// The size the game was drawn for.
public static class Screen
{
    public static int width => 480;
    public static int height => 854;
}

public static class SystemInfo
{
    // Stable for this machine: a hash of its name.
    public static string deviceUniqueIdentifier => Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(Environment.MachineName))).ToLowerInvariant();
}

// One console line per message.
public static class Debug
{
    public static void Log(object message) => Write("", message);
    public static void LogWarning(object message) => Write("Warning: ", message);
    public static void LogError(object message) => Write("Error: ", message);

    public static void LogException(Exception exception) =>
        Write("Exception: ", exception.GetType().Name + ": " + exception.Message + " " + (exception.StackTrace + "").TrimStart().Split('\n')[0]);

    static void Write(string kind, object message) => Console.WriteLine(kind + (message + "").Replace("\r", "").Replace('\n', ' '));
}

public static class Resources
{
    // The prefab that player/ registered under this path, or null.
    public static Object Load(string path) => PlayerLoop.prefabs.GetValueOrDefault(path);
}

// Kept in the file named by the environment variable PLAYERPREFS, else PlayerPrefs.txt in the working folder: one line
// per key, "type<TAB>key<TAB>value", key and value escaped. Read on first use and again when the name changes.
public static class PlayerPrefs
{
    static string file;
    static Dictionary<string, object> data;

    static Dictionary<string, object> Data
    {
        get
        {
            string f = Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "PlayerPrefs.txt";
            if (f == file) return data;
            file = f;
            data = new Dictionary<string, object>();
            if (File.Exists(f))
                foreach (string[] p in File.ReadAllLines(f).Select(l => l.Split('\t')))
                {
                    string v = Uri.UnescapeDataString(p[2]);
                    data[Uri.UnescapeDataString(p[1])] = p[0] == "i" ? (object)int.Parse(v) : float.Parse(v, CultureInfo.InvariantCulture);
                }
            return data;
        }
    }

    public static int GetInt(string key, int defaultValue = 0) => Data.GetValueOrDefault(key) is int v ? v : defaultValue;
    public static float GetFloat(string key, float defaultValue = 0) => Data.GetValueOrDefault(key) is float v ? v : defaultValue;
    public static void SetInt(string key, int value) => Set(key, value);
    public static void SetFloat(string key, float value) => Set(key, value);

    static void Set(string key, object value)
    {
        Data[key] = value;
        Save();
    }

    public static void Save()
    {
        IEnumerable<string> lines = Data.Select(p => (p.Value is int ? "i" : "f") + "\t" + Uri.EscapeDataString(p.Key)
            + "\t" + Uri.EscapeDataString(Convert.ToString(p.Value, CultureInfo.InvariantCulture)));
        File.WriteAllLines(file, lines);
    }
}
