// Stand-in for the Unity engine's services (Application, PlayerPrefs, Time, Screen, Input, Debug,
// GUI, Gizmos, WWW): only the members that the scripts call, doing the work from their input.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    public enum RuntimePlatform
    {
        WindowsPlayer,
        Android
    }

    public static class Application
    {
        public static string persistentDataPath = "";

        public static RuntimePlatform platform
        {
            // This stub always reports Android, unlike Unity, which reports the platform the game
            // is actually running on.
            get { return RuntimePlatform.Android; }
        }

        public static string loadedLevelName
        {
            get { return Engine.loadedLevel; }
        }

        public static int levelCount
        {
            get { return Engine.sceneNames.Count; }
        }

        // Takes effect at the start of the next frame.
        public static void LoadLevel(string name)
        {
            Engine.pendingLevel = name;
        }
    }

    // Ints kept in a text file in persistentDataPath, written on each SetInt.
    public static class PlayerPrefs
    {
        private static Dictionary<string, int> values;

        private static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, "prefs.txt"); }
        }

        private static Dictionary<string, int> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, int>();
                    if (File.Exists(FilePath))
                    {
                        foreach (string line in File.ReadAllLines(FilePath))
                        {
                            int tab = line.LastIndexOf('\t');
                            if (tab > 0)
                                values[line.Substring(0, tab)] = int.Parse(line.Substring(tab + 1));
                        }
                    }
                }
                return values;
            }
        }

        internal static void Reset()
        {
            values = null;
        }

        public static bool HasKey(string key)
        {
            return Values.ContainsKey(key);
        }

        public static int GetInt(string key)
        {
            return GetInt(key, 0);
        }

        public static int GetInt(string key, int defaultValue)
        {
            int value;
            return Values.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, int> pair in values)
                lines.Add(pair.Key + "\t" + pair.Value);
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllLines(FilePath, lines);
        }
    }

    public static class Time
    {
        public static float deltaTime
        {
            // This stub gives a fixed frame time, unlike Unity, where deltaTime varies from frame
            // to frame.
            get { return Engine.FrameTime; }
        }

        public static float time
        {
            get { return Engine.frameCount * Engine.FrameTime; }
        }

        public static float fixedTime
        {
            get { return time; }
        }
    }

    public static class Screen
    {
        public static int width = 854;
        public static int height = 480;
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
        public Vector2 deltaPosition;
    }

    public enum KeyCode
    {
        None,
        Escape
    }

    // Set by the host for one frame at a time.
    public static class Input
    {
        internal static bool buttonDown;
        internal static bool buttonUp;
        internal static Vector3 pointer;
        internal static Touch[] touches = new Touch[0];

        public static Vector3 mousePosition
        {
            get { return pointer; }
        }

        public static int touchCount
        {
            get { return touches.Length; }
        }

        public static bool anyKey
        {
            // This stub is true only on the frame the press begins, unlike Unity, where anyKey
            // stays true while a key or button is held.
            get { return buttonDown; }
        }

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && buttonDown;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && buttonUp;
        }

        public static Touch GetTouch(int index)
        {
            return touches[index];
        }

        // The host types no keys.
        public static bool GetKeyDown(KeyCode key)
        {
            return false;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Engine.Output("log " + message);
        }
    }

    // Nothing is drawn here.
    public static class GUI
    {
        public static Color color = new Color(1, 1, 1, 1);

        public static void DrawTexture(Rect position, Texture image)
        {
        }
    }

    public static class Gizmos
    {
        public static Color color;

        public static void DrawCube(Vector3 center, Vector3 size)
        {
        }
    }

    // A real HTTP GET, made when the object is created; isDone once the answer (or an error) came.
    public class WWW
    {
        private static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

        public WWW(string url)
        {
            Engine.Output("www " + url);
            try
            {
                // This stub blocks until the answer arrives, unlike Unity's WWW, which downloads
                // in the background while isDone is false.
                bytes = client.GetByteArrayAsync(url).GetAwaiter().GetResult();
            }
            catch (Exception e)
            {
                bytes = new byte[0];
                error = e.Message;
            }
            isDone = true;
        }

        public bool isDone { get; private set; }

        // Null when the answer came; else why it failed.
        public string error { get; private set; }

        public byte[] bytes { get; private set; }

        public Texture2D texture
        {
            get
            {
                Texture2D tex = new Texture2D(1, 1);
                tex.LoadImage(bytes);
                return tex;
            }
        }
    }
}
