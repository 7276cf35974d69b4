// Stand-in for the game engine (Unity): time, input, the device (Application, Screen),
// PlayerPrefs, Debug and Resources. The host sets what a device would report.
using System;
using System.Collections.Generic;
using System.IO;
using StandIn;

namespace UnityEngine
{
    /// <summary>
    /// Frame time, advanced by the host's frame loop. Scaled time stops while timeScale is 0.
    /// </summary>
    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        public static int frameCount { get; private set; }

        internal static void Advance(float seconds)
        {
            frameCount++;
            unscaledDeltaTime = seconds;
            deltaTime = seconds * timeScale;
            time += deltaTime;
            unscaledTime += seconds;
        }

        internal static void Reset()
        {
            timeScale = 1f;
            deltaTime = unscaledDeltaTime = time = unscaledTime = 0f;
            frameCount = 0;
        }
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Ended
    }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
        public Vector2 deltaPosition;
    }

    public enum KeyCode
    {
        None = 0,
        Escape = 27
    }

    /// <summary>
    /// Touches and keys of the current frame, set by the host (StandIn.Engine.SetTouches and
    /// PressKey) and cleared after the frame.
    /// </summary>
    public static class Input
    {
        internal static readonly List<Touch> s_touches = new List<Touch>();
        internal static readonly HashSet<KeyCode> s_keysDown = new HashSet<KeyCode>();

        public static bool multiTouchEnabled = true;

        public static int touchCount
        {
            get { return s_touches.Count; }
        }

        public static Touch GetTouch(int index)
        {
            return s_touches[index];
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return s_keysDown.Contains(key);
        }

        internal static void EndFrame()
        {
            s_touches.Clear();
            s_keysDown.Clear();
        }

        internal static void Reset()
        {
            EndFrame();
            multiTouchEnabled = true;
        }
    }

    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English,
        Estonian, Faroese, Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian,
        Italian, Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian,
        SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese,
        ChineseSimplified, ChineseTraditional, Unknown
    }

    public enum RuntimePlatform
    {
        OSXPlayer,
        IPhonePlayer,
        Android
    }

    /// <summary>
    /// The device as the host describes it. Opened URLs and Quit are recorded, nothing is opened.
    /// </summary>
    public static class Application
    {
        public static SystemLanguage systemLanguage = SystemLanguage.English;
        public static RuntimePlatform platform = RuntimePlatform.Android;

        /// <summary>
        /// Where save data and PlayerPrefs live; set by the host.
        /// </summary>
        public static string persistentDataPath = Path.Combine(Path.GetTempPath(), "GameStandIn");

        public static bool isQuitting { get; private set; }

        public static void OpenURL(string url)
        {
            Recorded.Add("url", url);
        }

        public static void Quit()
        {
            isQuitting = true;
            Recorded.Add("app", "quit");
        }

        internal static void Reset()
        {
            isQuitting = false;
        }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Screen
    {
        public static int width = 1920;
        public static int height = 1080;
        public static int sleepTimeout = SleepTimeout.SystemSetting;
    }

    /// <summary>
    /// Key-value settings kept in a file under Application.persistentDataPath, written at once.
    /// </summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> s_values;
        static string s_loadedFrom;

        static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); }
        }

        static Dictionary<string, string> Values
        {
            get
            {
                if (s_values == null || s_loadedFrom != FilePath)
                {
                    s_loadedFrom = FilePath;
                    s_values = new Dictionary<string, string>();
                    if (File.Exists(FilePath))
                    {
                        foreach (string line in File.ReadAllLines(FilePath))
                        {
                            int tab = line.IndexOf('\t');
                            if (tab > 0)
                                s_values[line.Substring(0, tab)] = line.Substring(tab + 1);
                        }
                    }
                }
                return s_values;
            }
        }

        public static string GetString(string key)
        {
            return Values.TryGetValue(key, out string value) ? value : string.Empty;
        }

        public static void SetString(string key, string value)
        {
            Values[key] = value;
            Directory.CreateDirectory(Application.persistentDataPath);
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, string> pair in Values)
                lines.Add(pair.Key + "\t" + pair.Value);
            File.WriteAllLines(FilePath, lines);
        }

        internal static void Reset()
        {
            s_values = null;
        }
    }

    public interface ILogger
    {
        bool logEnabled { get; set; }
    }

    /// <summary>
    /// Log lines are kept in memory; errors also go to standard error while logging is on.
    /// </summary>
    public static class Debug
    {
        class Logger : ILogger
        {
            public bool logEnabled { get; set; } = true;
        }

        public static readonly ILogger unityLogger = new Logger();
        public static readonly List<string> lines = new List<string>();

        public static void Log(object message)
        {
            if (unityLogger.logEnabled)
                lines.Add(message?.ToString());
        }

        public static void LogError(object message)
        {
            if (!unityLogger.logEnabled)
                return;
            lines.Add("Error: " + message);
            Console.Error.WriteLine("Error: " + message);
        }

        public static void LogException(Exception exception)
        {
            if (!unityLogger.logEnabled)
                return;
            lines.Add(exception.ToString());
            Console.Error.WriteLine(exception);
        }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    /// <summary>
    /// Art is not part of the repository: every sprite is a blank placeholder carrying the name of
    /// the asset it stands for.
    /// </summary>
    public class Sprite : Object
    {
        public Sprite(string name)
        {
            this.name = name;
        }
    }

    /// <summary>
    /// Sound is not part of the repository: a placeholder carrying the name of the clip.
    /// </summary>
    public class AudioClip : Object
    {
        public AudioClip(string name)
        {
            this.name = name;
        }
    }

    /// <summary>
    /// Reads the shipped data files from the game's Resources folder; art and sound come back as
    /// named placeholders.
    /// </summary>
    public static class Resources
    {
        /// <summary>
        /// The Resources folder the build copies beside the program.
        /// </summary>
        public static string root = Path.Combine(AppContext.BaseDirectory, "Resources");

        public static T Load<T>(string path) where T : Object
        {
            if (typeof(T) == typeof(TextAsset))
            {
                foreach (string extension in new[] { ".xml", ".txt", ".json" })
                {
                    string file = Path.Combine(root, path + extension);
                    if (File.Exists(file))
                        return (T)(Object)new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) };
                }
                return null;
            }
            if (typeof(T) == typeof(Sprite))
                return (T)(Object)new Sprite(Path.GetFileName(path));
            if (typeof(T) == typeof(AudioClip))
                return (T)(Object)new AudioClip(Path.GetFileName(path));
            return null;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class HeaderAttribute : Attribute
    {
        public readonly string header;

        public HeaderAttribute(string header)
        {
            this.header = header;
        }
    }
}
