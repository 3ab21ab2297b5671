// Stand-in for the Unity engine (UnityEngine.SceneManagement): scenes built from the host's registrations, AsyncOperation.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        private Action<AsyncOperation> _completed;

        public bool isDone { get; private set; }
        public float progress { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;

        /// <summary>A handler added after completion is called at once, as in Unity.</summary>
        public event Action<AsyncOperation> completed
        {
            add { if (isDone) value(this); else _completed += value; }
            remove { _completed -= value; }
        }

        internal void Complete()
        {
            isDone = true;
            progress = 1f;
            var handlers = _completed;
            _completed = null;
            try { handlers?.Invoke(this); }
            catch (Exception e) { Debug.LogException(e); }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single,
        Additive
    }

    public struct Scene
    {
        internal Scene(int handle) { this.handle = handle; }

        public int handle { get; }
        public string name { get { return SceneManager.Data(handle)?.name; } }
        public bool isLoaded { get { return SceneManager.Data(handle)?.loaded ?? false; } }

        public GameObject[] GetRootGameObjects()
        {
            int h = handle;
            return Engine.objects.FindAll(go => ReferenceEquals(go.transform.parentTransform, null) && go.sceneHandle == h && !go.destroyed).ToArray();
        }
    }

    /// <summary>
    /// Scenes are not written: the host registers, per scene name, the component types of the
    /// scene's root object. Loads happen at the start of a later frame (the next one for LoadScene, the one after for
    /// LoadSceneAsync), unloads at the start of the next.
    /// </summary>
    public static class SceneManager
    {
        internal sealed class SceneData
        {
            internal string name;
            internal bool loaded;
        }

        private sealed class Op
        {
            internal bool load;
            internal string name;
            internal int handle;
            internal LoadSceneMode mode;
            internal AsyncOperation async = new AsyncOperation();
            /// <summary>The first frame the load may finish on.</summary>
            internal int readyFrame;
        }

        internal const int DontDestroyHandle = 1;
        private static readonly Dictionary<string, Contents> _registered = new Dictionary<string, Contents>();
        private static readonly Dictionary<int, SceneData> _scenes = new Dictionary<int, SceneData>();
        private static readonly List<int> _loaded = new List<int>();
        private static readonly List<Op> _queue = new List<Op>();
        private static int _active, _loading, _nextHandle;

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        static SceneManager() { Reset(); }

        /// <summary>Host API: loading sceneName creates a root object named after it holding these components, in this order.</summary>
        public static void RegisterScene(string sceneName, params Type[] rootComponentTypes)
        {
            RegisterScene(sceneName, rootComponentTypes, null, null);
        }

        /// <summary>
        /// Host API: as above; build then adds the scene's named objects and saved values to the
        /// root, and unset references of the held (own) types get a child holding one.
        /// </summary>
        public static void RegisterScene(string sceneName, Type[] rootComponentTypes, Type[] held, Action<GameObject> build)
        {
            _registered[sceneName] = new Contents { components = rootComponentTypes, held = held, build = build };
        }

        /// <summary>New objects go to the scene being loaded, else to the active scene.</summary>
        internal static int TargetHandle { get { return _loading != 0 ? _loading : _active; } }

        internal static SceneData Data(int handle) { return _scenes.TryGetValue(handle, out var d) ? d : null; }

        /// <summary>Drops every scene and pending load; an empty scene "Main" is loaded and active.</summary>
        internal static void Reset()
        {
            _scenes.Clear();
            _loaded.Clear();
            _queue.Clear();
            _scenes[DontDestroyHandle] = new SceneData { name = "DontDestroyOnLoad", loaded = true };
            _nextHandle = DontDestroyHandle + 1;
            _loading = 0;
            _active = Create("Main");
        }

        public static Scene GetActiveScene() { return new Scene(_active); }

        public static Scene GetSceneByName(string name)
        {
            foreach (int h in _loaded)
            {
                if (_scenes[h].name == name) return new Scene(h);
            }
            return default(Scene);
        }

        /// <summary>Loads on the next frame.</summary>
        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            _queue.Add(new Op { load = true, name = sceneName, mode = mode, readyFrame = Engine.frameSerial + 1 });
        }

        /// <summary>Loads in the background for a frame, then finishes on the frame after.</summary>
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            var op = new Op { load = true, name = sceneName, mode = mode, readyFrame = Engine.frameSerial + 2 };
            _queue.Add(op);
            return op.async;
        }

        /// <summary>Null for a scene that is not loaded, as in Unity.</summary>
        public static AsyncOperation UnloadSceneAsync(Scene scene)
        {
            if (!scene.isLoaded || scene.handle == DontDestroyHandle)
            {
                Debug.LogWarning("Scene to unload is invalid");
                return null;
            }
            var op = new Op { handle = scene.handle };
            _queue.Add(op);
            return op.async;
        }

        [Obsolete("Use UnloadSceneAsync")]
        public static bool UnloadScene(string sceneName)
        {
            Scene scene = GetSceneByName(sceneName);
            if (!scene.isLoaded) return false;
            Unload(scene.handle);
            return true;
        }

        /// <summary>Runs the loads and unloads queued before this frame, in order; a load held by allowSceneActivation blocks the rest.</summary>
        internal static void Process()
        {
            for (int n = _queue.Count; n > 0 && _queue.Count > 0; n--)
            {
                Op op = _queue[0];
                if (op.load && Engine.frameSerial < op.readyFrame)
                {
                    return;
                }
                if (op.load && !op.async.allowSceneActivation)
                {
                    op.async.progress = 0.9f;
                    return;
                }
                _queue.RemoveAt(0);
                if (op.load) Load(op);
                else if (Data(op.handle)?.loaded == true) Unload(op.handle);
                op.async.Complete();
            }
        }

        private static int Create(string name)
        {
            int h = _nextHandle++;
            _scenes[h] = new SceneData { name = name, loaded = true };
            _loaded.Add(h);
            return h;
        }

        private static void Load(Op op)
        {
            if (op.mode == LoadSceneMode.Single)
            {
                foreach (int h in _loaded.ToArray()) Unload(h, false);
            }
            int handle = Create(op.name);
            _scenes[handle].loaded = false;
            if (op.mode == LoadSceneMode.Single || Data(_active) == null) _active = handle;
            if (_registered.TryGetValue(op.name, out var contents))
            {
                _loading = handle;
                try
                {
                    var root = new GameObject(op.name);
                    root.activeSelfFlag = false;
                    Serializer.Compose(root, contents);
                    root.SetActive(true);
                }
                finally
                {
                    _loading = 0;
                }
            }
            _scenes[handle].loaded = true;
            try { sceneLoaded?.Invoke(new Scene(handle), op.mode); }
            catch (Exception e) { Debug.LogException(e); }
        }

        private static void Unload(int handle, bool pickActive = true)
        {
            foreach (var go in new Scene(handle).GetRootGameObjects()) Engine.DestroyGameObject(go);
            _loaded.Remove(handle);
            _scenes[handle].loaded = false;
            if (handle == _active && pickActive) _active = _loaded.Count > 0 ? _loaded[0] : 0;
            _scenes.Remove(handle);
        }
    }
}
