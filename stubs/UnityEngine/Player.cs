// Stand-in for the Unity engine: Time, Application, Screen, SleepTimeout, Debug, Event, EventType, Resources, TextAsset, ScriptableObject, Random.
using System;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public class Time
    {
        private static float mTimeScale = 1f;

        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float time { get; private set; }

        // The player's clock: the sum of the frame steps, unscaled (the host runs them in real time).
        public static float realtimeSinceStartup { get; private set; }

        public static float timeScale
        {
            get { return mTimeScale; }
            set { mTimeScale = value; }
        }

        internal static void Advance(float dt)
        {
            unscaledDeltaTime = dt;
            deltaTime = dt * mTimeScale;
            time += deltaTime;
            realtimeSinceStartup += dt;
        }

        internal static void Reset()
        {
            mTimeScale = 1f;
            fixedDeltaTime = 0.02f;
            deltaTime = 0f;
            unscaledDeltaTime = 0f;
            time = 0f;
            realtimeSinceStartup = 0f;
        }
    }

    public class Application
    {
        private static int mLoadedLevel;
        private static string mLoadedLevelName = string.Empty;
        private static readonly System.Collections.Generic.List<string> mLevelNames = new System.Collections.Generic.List<string>();

        // The folder named by the environment variable GAME_DATA_DIR (read each time), else a folder in the temp dir.
        public static string persistentDataPath
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
                if (string.IsNullOrEmpty(dir))
                    dir = Path.Combine(Path.GetTempPath(), "game-data");
                Directory.CreateDirectory(dir);
                return dir;
            }
        }

        public static int targetFrameRate { get; set; } = -1;
        public static bool runInBackground { get; set; }

        /// <summary>
        /// Always true in this stub; Unity returns false in the editor outside play mode.
        /// </summary>
        public static bool isPlaying
        {
            get { return true; }
        }

        public static int loadedLevel
        {
            get { return mLoadedLevel; }
        }

        public static string loadedLevelName
        {
            get { return mLoadedLevelName; }
        }

        public static void LoadLevel(int index)
        {
            mLoadedLevel = index;
            mLoadedLevelName = index < mLevelNames.Count ? mLevelNames[index] : string.Empty;
            Engine.LoadLevel(index);
        }

        // A level named for the first time gets the next index.
        public static void LoadLevel(string name)
        {
            int index = mLevelNames.IndexOf(name);
            if (index < 0)
            {
                mLevelNames.Add(name);
                index = mLevelNames.Count - 1;
            }
            mLoadedLevel = index;
            mLoadedLevelName = name;
            Engine.LoadLevel(index);
        }

        internal static void Reset()
        {
            mLoadedLevel = 0;
            mLoadedLevelName = string.Empty;
            targetFrameRate = -1;
            runInBackground = false;
            Screen.sleepTimeout = SleepTimeout.SystemSetting;
        }
    }

    public class Screen
    {
        /// <summary>
        /// Fixed at 1280 by 720 in this stub whatever the window; Unity reports the current screen
        /// or window size.
        /// </summary>
        public static int width
        {
            get { return 1280; }
        }

        public static int height
        {
            get { return 720; }
        }

        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
    }

    public class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    // Writes to standard output with a level prefix; counts the errors (exceptions included).
    public class Debug
    {
        private static readonly object mLock = new object();

        public static int errorCount;

        public static void Log(object message)
        {
            Write("Log", message);
        }

        public static void LogWarning(object message)
        {
            Write("Warning", message);
        }

        public static void LogError(object message)
        {
            errorCount++;
            Write("Error", message);
        }

        public static void LogException(Exception exception)
        {
            errorCount++;
            Write("Exception", exception);
        }

        private static void Write(string level, object message)
        {
            lock (mLock)
            {
                Console.Out.WriteLine("[" + level + "] " + (message == null ? "Null" : message.ToString()));
            }
        }
    }

    public class Event
    {
        public Event()
        {
        }

        public Event(EventType type, Vector2 mousePosition)
        {
            this.type = type;
            this.mousePosition = mousePosition;
        }

        /// <summary>
        /// Always holds an event here, a Repaint at the origin until code sets another; Unity's
        /// Event.current is null outside OnGUI.
        /// </summary>
        public static Event current { get; internal set; } = new Event(EventType.Repaint, Vector2.zero);

        public EventType type { get; set; }
        public Vector2 mousePosition { get; set; }
    }

    public enum EventType
    {
        MouseDown = 0,
        MouseUp = 1,
        MouseDrag = 3,
        Repaint = 7,
        [Obsolete("Use Repaint")]
        repaint = 7,
    }

    public class Resources
    {
        // Reads Resources/<path> beside the program (the path as given, or with any extension) as a TextAsset.
        public static Object Load(string path)
        {
            string full = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            if (!File.Exists(full))
            {
                string dir = Path.GetDirectoryName(full);
                if (!Directory.Exists(dir))
                    return null;
                string[] files = Directory.GetFiles(dir, Path.GetFileName(full) + ".*");
                if (files.Length == 0)
                    return null;
                Array.Sort(files, StringComparer.Ordinal);
                full = files[0];
            }
            TextAsset asset = new TextAsset(File.ReadAllBytes(full));
            asset.name = Path.GetFileNameWithoutExtension(full);
            return asset;
        }

        /// <summary>
        /// Does nothing in this stub; Unity unloads the assets nothing references and returns an
        /// AsyncOperation.
        /// </summary>
        public static void UnloadUnusedAssets()
        {
        }
    }

    public class TextAsset : Object
    {
        private readonly byte[] mBytes;

        internal TextAsset(byte[] bytes)
        {
            mBytes = bytes;
        }

        public byte[] bytes
        {
            get { return mBytes; }
        }

        public string text
        {
            get
            {
                using (StreamReader reader = new StreamReader(new MemoryStream(mBytes), Encoding.UTF8, true))
                    return reader.ReadToEnd();
            }
        }

        public override string ToString()
        {
            return text;
        }
    }

    public class ScriptableObject : Object
    {
        // A blank instance (serialized fields filled as the loader would), then Awake and OnEnable.
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            T obj = (T)Activator.CreateInstance(typeof(T), true);
            Engine.FillSerializedFields(obj);
            Engine.Call(obj, "Awake");
            Engine.Call(obj, "OnEnable");
            return obj;
        }
    }

    public class Random
    {
        private static int mSeed = Environment.TickCount;
        private static System.Random mRandom = new System.Random(mSeed);

        public static int seed
        {
            get { return mSeed; }
            set
            {
                mSeed = value;
                mRandom = new System.Random(value);
            }
        }

        // In [0, 1] inclusive, as Unity's.
        public static float value
        {
            get { return (float)(mRandom.Next(0, 16777217) / 16777216.0); }
        }
    }
}
