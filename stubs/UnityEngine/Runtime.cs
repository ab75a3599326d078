// Stand-in for the Unity engine's runtime services: time, screen, input, log, application, player
// preferences, resources, assets (sprites, text, materials, shaders), audio as data, and scene loading.
// Nothing is drawn or heard: Debug.Log, OpenURL and AudioSource.Play write a line to standard output.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }

    public static class Screen
    {
        public static int width { get; set; }
        public static int height { get; set; }
    }

    public enum KeyCode
    {
        Escape = 27
    }

    public static class Input
    {
        internal static readonly HashSet<object> down = new HashSet<object>();

        public static bool GetMouseButtonDown(int button)
        {
            return down.Contains(button);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return down.Contains(key);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public enum SystemLanguage
    {
        Chinese = 6,
        English = 10,
        Japanese = 22,
        Korean = 23,
        Unknown = 42
    }

    public static class Application
    {
        public static void OpenURL(string url)
        {
            Debug.Log("OpenURL " + url);
        }

        public static SystemLanguage systemLanguage
        {
            get
            {
                switch (CultureInfo.CurrentUICulture.TwoLetterISOLanguageName)
                {
                    case "ko": return SystemLanguage.Korean;
                    case "ja": return SystemLanguage.Japanese;
                    case "zh": return SystemLanguage.Chinese;
                    case "en": return SystemLanguage.English;
                    default: return SystemLanguage.Unknown;
                }
            }
        }
    }

    /// <summary>Kept in memory, and in a file of key=value lines once the host names one.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> _values = new Dictionary<string, int>();
        static string _path;

        public static string path
        {
            get { return _path; }
            set
            {
                _path = value;
                _values.Clear();
                if (File.Exists(value))
                {
                    foreach (string line in File.ReadAllLines(value))
                    {
                        int eq = line.LastIndexOf('=');
                        _values[line.Substring(0, eq)] = int.Parse(line.Substring(eq + 1));
                    }
                }
            }
        }

        public static int GetInt(string key, int defaultValue)
        {
            return _values.TryGetValue(key, out int value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            _values[key] = value;
            // Every SetInt rewrites the file, unlike Unity, which holds changes in memory until
            // Save or quit.
            Save();
        }

        public static void DeleteAll()
        {
            _values.Clear();
            Save();
        }

        public static void Save()
        {
            if (_path != null)
            {
                var lines = new List<string>();
                foreach (var pair in _values)
                {
                    lines.Add(pair.Key + "=" + pair.Value);
                }
                File.WriteAllLines(_path, lines);
            }
        }
    }

    /// <summary>Reads the Resources folder beside the built program.</summary>
    public static class Resources
    {
        static string Full(string path, string extension)
        {
            return Path.Combine(AppContext.BaseDirectory, "Resources", path + extension);
        }

        public static Object Load(string path)
        {
            string file = Full(path, ".txt");
            // Only a .txt file is found, as a TextAsset, unlike Unity, which loads any asset type
            // by path.
            return File.Exists(file) ? new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) } : null;
        }

        public static T Load<T>(string path) where T : Object
        {
            if (typeof(T) == typeof(Sprite))
            {
                return File.Exists(Full(path, ".png")) ? (T)(Object)new Sprite { name = Path.GetFileName(path) } : null;
            }
            return Load(path) as T;
        }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text)
        {
            this.text = text;
        }

        public string text { get; }
    }

    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class Shader : Object
    {
        static readonly Dictionary<string, Shader> _shaders = new Dictionary<string, Shader>();

        /// <summary>One shader per name.</summary>
        public static Shader Find(string name)
        {
            if (!_shaders.TryGetValue(name, out Shader shader))
            {
                // Any name gives a shader, unlike Unity, where an unknown name gives null.
                _shaders[name] = shader = new Shader { name = name };
            }
            return shader;
        }
    }

    public class Material : Object
    {
        public Material(Shader shader)
        {
            this.shader = shader;
        }

        public Shader shader;
    }

    public class AudioClip : Object
    {
        public AudioClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }

        public float length { get; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool loop;
        float _playedAt = float.NaN;

        /// <summary>From Play until the clip's length has passed, or for as long as it loops.</summary>
        public bool isPlaying
        {
            get { return clip != null && !float.IsNaN(_playedAt) && (loop || Time.time - _playedAt < clip.length); }
        }

        public void Play()
        {
            _playedAt = Time.time;
            // A null clip throws NullReferenceException here, unlike Unity, where Play with no
            // clip does not throw.
            Debug.Log(string.Format("play {0} (volume {1})", clip.name, volume));
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        internal static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        internal static string pending;

        /// <summary>Within a frame the load happens at the frame's end, as in Unity.</summary>
        public static void LoadScene(string sceneName)
        {
            pending = sceneName;
            if (!EngineHost.inFrame)
            {
                EngineHost.LoadPending();
            }
        }
    }
}
