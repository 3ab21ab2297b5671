// Stand-in for the Unity engine (UnityEngine, UnityEngine.Analytics): Debug, Application, SystemInfo, Screen, Input, Resources, attributes, Analytics, the Android bridge (never answers) and Ping.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        /// <summary>
        /// The context object is ignored; in Unity it links the message to that object in the
        /// Editor.
        /// </summary>
        public static void Log(object message, Object context) { Log(message); }
        public static void LogFormat(string format, params object[] args) { Log(string.Format(format, args)); }
        public static void LogWarning(object message) { Console.Error.WriteLine("Warning: " + message); }
        public static void LogWarning(object message, Object context) { LogWarning(message); }
        public static void LogWarningFormat(string format, params object[] args) { LogWarning(string.Format(format, args)); }
        public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
        public static void LogError(object message, Object context) { LogError(message); }
        public static void LogErrorFormat(string format, params object[] args) { LogError(string.Format(format, args)); }
        public static void LogException(Exception exception) { Console.Error.WriteLine("Exception: " + exception); }
    }

    public static class Application
    {
        private static string _persistentDataPath;

        /// <summary>Set by Quit(); the host reads it and stops.</summary>
        public static bool QuitRequested { get; set; }
        public static int targetFrameRate { get; set; } = -1;
        public static string dataPath { get { return AppContext.BaseDirectory; } }

        /// <summary>$HOME/.local/share/GameClient unless the host sets another folder; created on first use.</summary>
        public static string persistentDataPath
        {
            get
            {
                string path = _persistentDataPath ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share", "GameClient");
                Directory.CreateDirectory(path);
                return path;
            }
            set { _persistentDataPath = value; }
        }

        public static void Quit()
        {
            Debug.Log("Application.Quit");
            QuitRequested = true;
            Engine.Broadcast("OnApplicationQuit", null);
        }

        /// <summary>
        /// Only logs the address and opens nothing, unlike Unity, which opens it in the browser or
        /// handling app.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("Application.OpenURL: " + url); }
    }

    public static class SystemInfo
    {
        private static string _id;

        /// <summary>A hash of /etc/machine-id (or the host name): the same on every run on this machine.</summary>
        public static string deviceUniqueIdentifier
        {
            get
            {
                if (_id == null)
                {
                    string seed = File.Exists("/etc/machine-id") ? File.ReadAllText("/etc/machine-id").Trim() : Environment.MachineName;
                    _id = Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(seed))).ToLowerInvariant();
                }
                return _id;
            }
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Width and height are fixed at 1280 by 720, while Unity reports the real screen or window
        /// size.
        /// </summary>
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class QualitySettings
    {
        public static int vSyncCount { get; set; } = 1;
    }

    public enum KeyCode
    {
        None = 0,
        Escape = 27
    }

    /// <summary>Nothing is pressed unless the host says so (SetKeyDown); changes show from the next frame.</summary>
    public static class Input
    {
        private static readonly HashSet<KeyCode> _held = new HashSet<KeyCode>(), _down = new HashSet<KeyCode>(), _up = new HashSet<KeyCode>(), _taps = new HashSet<KeyCode>();
        private static readonly List<KeyValuePair<KeyCode, bool>> _next = new List<KeyValuePair<KeyCode, bool>>();

        /// <summary>
        /// The mouse always reads as at the origin and no button is ever pressed, while Unity
        /// reports real pointer state.
        /// </summary>
        public static Vector3 mousePosition { get { return Vector3.zero; } }
        public static bool GetMouseButtonDown(int button) { return false; }
        public static bool GetKeyUp(KeyCode key) { return _up.Contains(key); }

        /// <summary>A tap: the key is down in the next frame, and GetKeyUp(key) in the frame after.</summary>
        public static void SetKeyDown(KeyCode key)
        {
            _next.Add(new KeyValuePair<KeyCode, bool>(key, true));
            _taps.Add(key);
        }


        internal static void BeginFrame()
        {
            _down.Clear();
            _up.Clear();
            var changes = _next.ToArray();
            _next.Clear();
            foreach (var change in changes)
            {
                if (!change.Value)
                {
                    if (_held.Remove(change.Key)) _up.Add(change.Key);
                }
                else
                {
                    if (_held.Add(change.Key)) _down.Add(change.Key);
                    if (_taps.Remove(change.Key)) _next.Add(new KeyValuePair<KeyCode, bool>(change.Key, false));
                }
            }
        }

        internal static void Reset()
        {
            _held.Clear();
            _down.Clear();
            _up.Clear();
            _taps.Clear();
            _next.Clear();
        }
    }

    public class TextAsset : Object
    {
        public byte[] bytes { get; internal set; }

        public string text
        {
            get { using (var reader = new StreamReader(new MemoryStream(bytes), Encoding.UTF8)) return reader.ReadToEnd(); }
        }
    }

    /// <summary>
    /// Loads from the data folder: text files become TextAssets; missing art (engine asset and UI
    /// component types) is a blank placeholder named after the path; a missing prefab is null.
    /// </summary>
    public static class Resources
    {
        private static readonly string[] _extensions = { ".json", ".csv", ".txt", ".bytes" };
        private static readonly Dictionary<string, Object> _placeholders = new Dictionary<string, Object>();
        private static readonly Dictionary<string, Contents> _prefabs = new Dictionary<string, Contents>();

        /// <summary>The data folder; Resources next to the program unless the host sets another.</summary>
        public static string DataRoot { get; set; } = Path.Combine(AppContext.BaseDirectory, "Resources");

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

        /// <summary>
        /// Host API: the prefab at path holds these components. Prefabs are not written; a
        /// registered one loads as a blank template object, like the art placeholders.
        /// </summary>
        public static void RegisterPrefab(string path, params Type[] componentTypes)
        {
            RegisterPrefab(path, componentTypes, null, null);
        }

        /// <summary>Host API: as above, built as a registered scene root is (SceneManager.RegisterScene).</summary>
        public static void RegisterPrefab(string path, Type[] componentTypes, Type[] held, Action<GameObject> build)
        {
            _prefabs[path] = new Contents { components = componentTypes, held = held, build = build };
            _placeholders.Remove("prefab:" + path);
        }

        public static Object Load(string path, Type type)
        {
            Contents prefab;
            bool component = typeof(Component).IsAssignableFrom(type);
            if ((type == typeof(GameObject) || type == typeof(Object) || component) && _prefabs.TryGetValue(path, out prefab))
            {
                if (!_placeholders.TryGetValue("prefab:" + path, out var template))
                {
                    var go = new GameObject(path.Substring(path.LastIndexOf('/') + 1), true);
                    GameObject.composingAsset = true;
                    try { Serializer.Compose(go, prefab); }
                    finally { GameObject.composingAsset = false; }
                    _placeholders["prefab:" + path] = template = go;
                }
                // Load<SomeComponent> of a prefab gives that component of the prefab's root.
                var found = component ? ((GameObject)template).GetComponent(type) : template;
                if (found != null) return found;
            }
            if (type.IsAssignableFrom(typeof(TextAsset)))
            {
                string file = FindFile(path);
                if (file != null) return new TextAsset { name = Path.GetFileNameWithoutExtension(file), bytes = File.ReadAllBytes(file) };
            }
            if (type == typeof(Object) || type == typeof(TextAsset) || type == typeof(GameObject) || type.IsAbstract
                || type.Assembly != typeof(Object).Assembly)
            {
                return null;
            }
            string key = type.FullName + ":" + path;
            if (!_placeholders.TryGetValue(key, out var asset))
            {
                string name = path.Substring(path.LastIndexOf('/') + 1);
                if (typeof(Component).IsAssignableFrom(type))
                {
                    asset = new GameObject(name, true).AddComponent(type);
                    if (asset is UI.Image image) image.sprite = new Sprite { name = name };
                }
                else
                {
                    asset = (Object)Activator.CreateInstance(type, true);
                    asset.name = name;
                }
                _placeholders[key] = asset;
            }
            return asset;
        }

        /// <summary>
        /// The body is empty, so nothing is released, and cached placeholders and prefab templates
        /// stay in the dictionaries; Unity unloads the asset's memory here.
        /// </summary>
        public static void UnloadAsset(Object assetToUnload) { }

        /// <summary>The exact path first, then a case-insensitive match per path segment.</summary>
        private static string FindFile(string path)
        {
            foreach (string ext in _extensions)
            {
                string exact = Path.Combine(DataRoot, path + ext);
                if (File.Exists(exact)) return exact;
            }
            string dir = DataRoot;
            string[] parts = path.Split('/');
            for (int i = 0; i < parts.Length - 1; i++)
            {
                if (!Directory.Exists(dir)) return null;
                dir = Directory.GetDirectories(dir).FirstOrDefault(d => string.Equals(Path.GetFileName(d), parts[i], StringComparison.OrdinalIgnoreCase));
                if (dir == null) return null;
            }
            if (!Directory.Exists(dir)) return null;
            string last = parts[parts.Length - 1];
            foreach (string ext in _extensions)
            {
                string found = Directory.GetFiles(dir).FirstOrDefault(f => string.Equals(Path.GetFileName(f), last + ext, StringComparison.OrdinalIgnoreCase));
                if (found != null) return found;
            }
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

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HeaderAttribute : Attribute
    {
        /// <summary>
        /// The header text is discarded; Unity keeps it in the attribute's public header field, as
        /// RangeAttribute keeps min and max, which this stub also drops.
        /// </summary>
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public readonly Type m_Type0, m_Type1;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
        public RequireComponent(Type requiredComponent, Type requiredComponent2) { m_Type0 = requiredComponent; m_Type1 = requiredComponent2; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }

    [AttributeUsage(AttributeTargets.Method)]
    public sealed class ContextMenu : Attribute
    {
        public ContextMenu(string itemName) { }
    }

    /// <summary>Android bridge: there is no Android side, so every call does nothing and returns the default.</summary>
    public class AndroidJavaObject
    {
        public void Call(string methodName, params object[] args) { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) { }
        public T GetStatic<T>(string fieldName) { return default(T); }
    }

    /// <summary>An ICMP round trip to the address, in the background; time in ms, -1 on failure.</summary>
    public sealed class Ping
    {
        private volatile bool _done;
        private volatile int _time = -1;

        public Ping(string address)
        {
            Task.Run(async () =>
            {
                try
                {
                    using (var ping = new System.Net.NetworkInformation.Ping())
                    {
                        var reply = await ping.SendPingAsync(address, 5000);
                        if (reply.Status == System.Net.NetworkInformation.IPStatus.Success) _time = (int)reply.RoundtripTime;
                    }
                }
                catch (Exception)
                {
                }
                _done = true;
            });
        }

        public bool isDone { get { return _done; } }
        public int time { get { return _done ? _time : -1; } }
    }
}

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult
    {
        Ok
    }

    public static class Analytics
    {
        /// <summary>Logs the event.</summary>
        public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            Debug.Log("Analytics event " + customEventName + (eventData == null ? "" : ": " + string.Join(", ", eventData.Select(p => p.Key + "=" + p.Value))));
            return AnalyticsResult.Ok;
        }
    }
}

namespace UnityEngine.Serialization
{
    // The client imports this namespace but uses nothing from it.
    internal static class NamespaceMarker
    {
    }
}

namespace UnityEngine.Networking
{
    // The client imports this namespace but uses nothing from it.
    internal static class NamespaceMarker
    {
    }
}
