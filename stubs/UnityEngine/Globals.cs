// Stand-in for the Unity engine (UnityEngine): Time, Input, KeyCode, Application, PlayerPrefs, Resources, TextAsset, Screen, Debug.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine;

public static class Time
{
    public static float deltaTime { get; internal set; }
    public static float unscaledDeltaTime { get; internal set; }
    public static float time { get; internal set; }
    public static float timeSinceLevelLoad { get; internal set; }
    public static float realtimeSinceStartup { get; internal set; }
    public static int frameCount { get; internal set; }
    public static float timeScale { get; set; } = 1f;
}

public enum KeyCode
{
    /// <summary>
    /// Only these five keys exist here, where Unity's KeyCode covers every key, mouse and joystick
    /// button.
    /// </summary>
    L, R, S, T, W
}

// What is pressed is set by the host (Host.Press, Host.Release, Host.Mouse).
public static class Input
{
    internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
    internal static readonly bool[] mouseHeld = new bool[3], mouseDown = new bool[3];

    public static Vector3 mousePosition { get; set; }
    public static bool simulateMouseWithTouches { get; set; }

    public static bool GetKey(KeyCode key) { return held.Contains(key); }
    public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
    public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
    public static bool GetMouseButton(int button) { return mouseHeld[button]; }
    public static bool GetMouseButtonDown(int button) { return mouseDown[button]; }

    internal static void EndFrame()
    {
        down.Clear();
        up.Clear();
        Array.Clear(mouseDown, 0, 3);
    }

    internal static void Clear()
    {
        EndFrame();
        held.Clear();
        Array.Clear(mouseHeld, 0, 3);
        mousePosition = Vector3.zero;
    }
}

public static class Application
{
    public static bool isEditor { get; set; }
    public static int loadedLevel { get; internal set; }
    public static string loadedLevelName { get; internal set; } = "";
    public static bool isLoadingLevel { get { return Engine.pendingLevel >= 0; } }

    // The load happens at the start of the next frame (Host.Frame).
    public static void LoadLevel(int index)
    {
        if (!Engine.levels.ContainsKey(index))
        {
            Debug.LogError("Level " + index + " couldn't be loaded because it is not registered");
            return;
        }
        Engine.pendingLevel = index;
    }

    public static void LoadLevel(string name)
    {
        foreach (var l in Engine.levels)
        {
            if (l.Value.Key == name)
            {
                LoadLevel(l.Key);
                return;
            }
        }
        Debug.LogError("Level '" + name + "' couldn't be loaded because it is not registered");
    }
}

// Kept in memory; Save writes Host.PrefsFile as "key\ttype\tvalue" lines (type i, f or s).
public static class PlayerPrefs
{
    static readonly Dictionary<string, object> values = new Dictionary<string, object>();

    /// <summary>
    /// Only int and float values are kept here; Unity's PlayerPrefs also has GetString, SetString,
    /// HasKey and DeleteKey.
    /// </summary>
    public static int GetInt(string key, int defaultValue = 0) { object v; return values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
    public static float GetFloat(string key, float defaultValue = 0f) { object v; return values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue; }
    public static void SetInt(string key, int value) { values[key] = value; }
    public static void SetFloat(string key, float value) { values[key] = value; }

    public static void Save()
    {
        if (Host.PrefsFile == null) return;
        var lines = new List<string>();
        foreach (var kv in values)
        {
            string type = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
            lines.Add(kv.Key + "\t" + type + "\t" + Convert.ToString(kv.Value, CultureInfo.InvariantCulture));
        }
        File.WriteAllLines(Host.PrefsFile, lines);
    }

    internal static void Load()
    {
        values.Clear();
        if (Host.PrefsFile == null || !File.Exists(Host.PrefsFile)) return;
        foreach (string line in File.ReadAllLines(Host.PrefsFile))
        {
            string[] p = line.Split('\t');
            if (p.Length < 3) continue;
            string v = string.Join("\t", p, 2, p.Length - 2);
            values[p[0]] = p[1] == "i" ? int.Parse(v, CultureInfo.InvariantCulture)
                : p[1] == "f" ? (object)float.Parse(v, CultureInfo.InvariantCulture) : v;
        }
    }
}

public class TextAsset : Object
{
    public string text { get; private set; }
    public TextAsset(string text) { this.text = text; }
}

// Load<TextAsset>(name) reads Resources/<name>.txt beside the built assembly.
public static class Resources
{
    public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

    public static Object Load(string path, Type type)
    {
        string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
        // Any type that cannot hold a TextAsset gives null here, unlike Unity, which loads every
        // asset type kept under a Resources folder.
        if (!type.IsAssignableFrom(typeof(TextAsset)) || !File.Exists(file)) return null;
        return new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
    }
}

public static class Screen
{
    /// <summary>
    /// Fixed here; in Unity the size is that of the current window or screen.
    /// </summary>
    public static int width { get; } = 1920;
    public static int height { get; } = 1080;
}

// Log goes to stdout, errors to stderr.
public static class Debug
{
    public static void Log(object message) { Console.WriteLine(message == null ? "Null" : message.ToString()); }
    public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
}
