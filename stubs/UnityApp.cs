// Stand-in for the Unity engine's application services (Application, Debug, Time, Screen,
// PlayerPrefs, Resources, scenes), written for this project from the scripts' calls; it is not
// Unity's code.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine;

public enum LogType { Error, Assert, Warning, Log, Exception }

public enum SystemLanguage
{
    Chinese, English, French, German, Italian, Japanese, Polish, Portuguese, Russian, Spanish, Ukrainian
}

public static class Time
{
    /// <summary>Seconds at the start of this frame: frame number times 1/30.</summary>
    public static float time => Engine.frame * Engine.FrameTime;
    /// <summary>
    /// Time.time and deltaTime step by a fixed 1/30 per frame, whatever time has really passed,
    /// unlike Unity, which measures each frame's real duration.
    /// </summary>
    public static float deltaTime => Engine.FrameTime;
}

public static class Debug
{
    /// <summary>
    /// Always true in this stub, unlike Unity, which gives true only in the editor and development
    /// builds.
    /// </summary>
    public static bool isDebugBuild => true;
    public static void Log(object message) => Write(message, LogType.Log);
    public static void LogWarning(object message) => Write(message, LogType.Warning);
    public static void LogError(object message) => Write(message, LogType.Error);

    static void Write(object message, LogType type)
    {
        string text = message == null ? "Null" : message.ToString();
        (type == LogType.Error ? Console.Error : Console.Out).WriteLine(text);
        Application.RaiseLog(text, type);
    }
}

public static class Application
{
    public delegate void LogCallback(string condition, string stackTrace, LogType type);

    public static event LogCallback logMessageReceived;
    public static event Action quitting;
    internal static void ClearEvents() { quitting = null; logMessageReceived = null; }

    internal static void RaiseLog(string condition, LogType type) => logMessageReceived?.Invoke(condition, "", type);

    public static int targetFrameRate = -1;
    public static string loadedLevelName { get; internal set; } = "";

    static string root, bundleVersion;

    /// <summary>The checkout: the folder above the program holding src/Assembly-CSharp.csproj.</summary>
    internal static string Root
    {
        get
        {
            if (root != null) return root;
            DirectoryInfo d = new DirectoryInfo(AppContext.BaseDirectory);
            while (d != null && !File.Exists(Path.Combine(d.FullName, "src", "Assembly-CSharp.csproj")))
                d = d.Parent;
            if (d == null) throw new InvalidOperationException("No src/Assembly-CSharp.csproj above " + AppContext.BaseDirectory);
            return root = d.FullName;
        }
    }

    public static string dataPath => Path.Combine(Root, "src");

    /// <summary>bundleVersion from ProjectSettings/ProjectSettings.asset.</summary>
    public static string version
    {
        get
        {
            if (bundleVersion != null) return bundleVersion;
            string file = Path.Combine(Root, "ProjectSettings", "ProjectSettings.asset");
            bundleVersion = "";
            if (File.Exists(file))
                foreach (string line in File.ReadAllLines(file))
                    if (line.Trim().StartsWith("bundleVersion:"))
                        bundleVersion = line.Trim().Substring("bundleVersion:".Length).Trim();
            return bundleVersion;
        }
    }

    /// <summary>From CultureInfo.CurrentUICulture; English for languages not listed.</summary>
    public static SystemLanguage systemLanguage
    {
        get
        {
            string[] codes = { "zh", "en", "fr", "de", "it", "ja", "pl", "pt", "ru", "es", "uk" }; // SystemLanguage's order
            int i = Array.IndexOf(codes, CultureInfo.CurrentUICulture.TwoLetterISOLanguageName);
            return i < 0 ? SystemLanguage.English : (SystemLanguage)i;
        }
    }

    /// <summary>
    /// Only raises quitting and leaves the process running, unlike a Unity player build, which
    /// closes.
    /// </summary>
    public static void Quit() => quitting?.Invoke();

    /// <summary>
    /// Only logs the address, unlike Unity, which opens it in the browser.
    /// </summary>
    public static void OpenURL(string url) => Debug.Log("OpenURL: " + url);

    public static void LoadLevel(string name) => Engine.RequestScene(name);
}

public static class Screen
{
    public static int width { get; private set; } = 1280;
    public static int height { get; private set; } = 720;

    public static void SetResolution(int width, int height, bool fullscreen)
    {
        Screen.width = width;
        Screen.height = height;
    }
}

public static class QualitySettings { public static int vSyncCount = 1; }

public static class AudioListener { public static float volume = 1f; }

/// <summary>
/// Kept in one JSON file: $UNITY_PLAYERPREFS, else unity-stand-in/playerprefs.txt in the user's
/// config folder. Read on first use (again if the variable changes), written on every change.
/// </summary>
public static class PlayerPrefs
{
    class Store
    {
        public Dictionary<string, int> Ints { get; set; } = new();
        public Dictionary<string, string> Strings { get; set; } = new();
    }

    static Store store;
    static string loadedFrom;

    static Store Data
    {
        get
        {
            string p = Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS");
            if (string.IsNullOrEmpty(p))
                p = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "unity-stand-in", "playerprefs.txt");
            if (store == null || p != loadedFrom)
            {
                loadedFrom = p;
                store = File.Exists(p) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(p)) : new Store();
            }
            return store;
        }
    }

    public static int GetInt(string key, int defaultValue = 0) => Data.Ints.TryGetValue(key, out int v) ? v : defaultValue;
    public static string GetString(string key, string defaultValue = "") => Data.Strings.TryGetValue(key, out string v) ? v : defaultValue;
    public static void SetInt(string key, int value) { Data.Strings.Remove(key); store.Ints[key] = value; Save(); }
    public static void SetString(string key, string value) { Data.Ints.Remove(key); store.Strings[key] = value; Save(); }
    public static void DeleteAll() { Data.Ints.Clear(); store.Strings.Clear(); Save(); }

    public static void Save()
    {
        string json = JsonSerializer.Serialize(Data);
        Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(loadedFrom)));
        File.WriteAllText(loadedFrom, json);
    }
}

/// <summary>Assets from every folder named Resources below Application.dataPath.</summary>
public static class Resources
{
    static Dictionary<string, Object> cache = new();
    internal static void ClearCache() => cache.Clear();

    public static Object Load(string path) => Load(path, typeof(Object));

    /// <summary>The same file gives back the same asset object until Engine.Reset.</summary>
    public static Object Load(string path, Type systemTypeInstance)
    {
        foreach (string dir in Directory.GetDirectories(Application.dataPath, "Resources", SearchOption.AllDirectories))
        {
            string full = Path.Combine(dir, path), folder = Path.GetDirectoryName(full), file = Path.GetFileName(full);
            if (file.Length == 0 || !Directory.Exists(folder)) continue;
            foreach (string f in Directory.GetFiles(folder, file + ".*"))
            {
                if (Path.GetFileNameWithoutExtension(f) != file) continue;
                if (!cache.TryGetValue(f, out Object asset) || asset.destroyed)
                {
                    asset = LoadFile(f);
                    if (asset == null) continue;
                    asset.name = file;
                    cache[f] = asset;
                }
                if (systemTypeInstance.IsInstanceOfType(asset)) return asset;
            }
        }
        return null;
    }

    static Object LoadFile(string file)
    {
        switch (Path.GetExtension(file).ToLowerInvariant())
        {
            case ".xml":
            case ".txt": return new TextAsset(File.ReadAllText(file));
            case ".png":
            // Images load as an empty 0 by 0 texture and the file's pixels are never read, unlike
            // Unity, which loads the image.
            case ".jpg": return new Texture2D(0, 0);
            case ".guiskin": return new GUISkin();
            default: return null;
        }
    }
}
