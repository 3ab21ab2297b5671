// Stand-in for the Unity engine (UnityEngine): the object model - Object, GameObject, Component, Behaviour, MonoBehaviour.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        private string _name = "";
        internal bool destroyed;

        public string name
        {
            get { return this is Component c ? c.gameObject.name : _name; }
            set { if (this is Component c) c.gameObject.name = value; else _name = value ?? ""; }
        }

        internal Object CloneAsset() { return (Object)MemberwiseClone(); }

        /// <summary>
        /// Unlike Unity, whose instance IDs are unique for every live object, this stub returns the
        /// runtime hash code of the reference, and two objects may share one.
        /// </summary>
        public int GetInstanceID() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }

        public static bool operator ==(Object x, Object y)
        {
            bool xn = ReferenceEquals(x, null) || x.destroyed;
            bool yn = ReferenceEquals(y, null) || y.destroyed;
            return xn || yn ? xn && yn : ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y) { return !(x == y); }
        public static implicit operator bool(Object o) { return o != null; }
        public override bool Equals(object other) { return other is Object o ? this == o : other == null && destroyed; }
        public override int GetHashCode() { return GetInstanceID(); }
        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        public static T Instantiate<T>(T original) where T : Object { return (T)Cloner.Clone(original, null, false, null, null); }
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
        {
            return (T)Cloner.Clone(original, parent, worldPositionStays, null, null);
        }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Cloner.Clone(original, null, false, position, rotation);
        }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            return (T)Cloner.Clone(original, parent, false, position, rotation);
        }

        /// <summary>Deferred to the end of the frame (or after t seconds), like Unity.</summary>
        public static void Destroy(Object obj, float t = 0f)
        {
            if (obj != null)
            {
                Engine.destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
            }
        }

        public static void DestroyImmediate(Object obj)
        {
            if (obj is GameObject go) Engine.DestroyGameObject(go);
            else if (obj is Component c) Engine.DestroyComponent(c);
            else if (obj != null) obj.destroyed = true;
        }

        /// <summary>Moves the object's root into the "DontDestroyOnLoad" scene.</summary>
        public static void DontDestroyOnLoad(Object target)
        {
            // Unity only keeps root objects this way and warns when given a child, but this stub
            // climbs to the root and moves the whole hierarchy.
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null)
            {
                go.transform.root.gameObject.sceneHandle = SceneManager.DontDestroyHandle;
            }
        }

        /// <summary>
        /// This stub only looks at components on active objects it tracks, so a type that is not a
        /// component, such as a ScriptableObject or GameObject, always gives null. Unity also finds
        /// other loaded objects.
        /// </summary>
        public static Object FindObjectOfType(Type type)
        {
            foreach (var go in Engine.objects.ToArray())
            {
                if (go.activeInHierarchy && go.GetComponent(type) != null) return go.GetComponent(type);
            }
            return null;
        }

        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }

    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfFlag = true;
        internal int sceneHandle;
        internal bool isAsset;
        private Transform _transform;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, composingAsset) { }

        /// <summary>Set while a prefab is built: what it creates belongs to the asset, not to a scene.</summary>
        internal static bool composingAsset;

        internal GameObject(string name, bool asset)
        {
            this.name = name;
            isAsset = asset;
            // Every object made here starts with a RectTransform. In Unity, a new GameObject gets
            // a plain Transform, and a RectTransform comes only with UI objects.
            _transform = new RectTransform();
            _transform.gameObject = this;
            components.Add(_transform);
            if (!asset)
            {
                sceneHandle = SceneManager.TargetHandle;
                Engine.objects.Add(this);
            }
        }

        public Transform transform { get { return _transform; } }
        /// <summary>
        /// Any string is taken as a tag here, and CompareTag and FindGameObjectsWithTag simply give
        /// false or an empty array for an unknown one. Unity throws when setting or searching by a
        /// tag that is not defined in the project.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public bool activeSelf { get { return activeSelfFlag; } }
        public GameObject gameObject { get { return this; } }

        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = _transform; t != null; t = t.parentTransform)
                {
                    if (!t.gameObject.activeSelfFlag) return false;
                }
                return !isAsset && !destroyed;
            }
        }

        public Scene scene { get { return new Scene(_transform.root.gameObject.sceneHandle); } }

        public void SetActive(bool value)
        {
            if (activeSelfFlag == value) return;
            bool before = activeInHierarchy;
            activeSelfFlag = value;
            Engine.HierarchyChanged(this, before);
        }

        public bool CompareTag(string t) { return tag == t; }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            return AddComponentInternal(type, true);
        }

        internal Component AddComponentInternal(Type type, bool withRequired)
        {
            if (typeof(Transform).IsAssignableFrom(type)) return _transform;
            if (!typeof(Component).IsAssignableFrom(type) || type.IsAbstract)
            {
                Debug.LogError("AddComponent asking for invalid type " + type);
                return null;
            }
            if (withRequired)
            {
                foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
                {
                    foreach (var req in new[] { rc.m_Type0, rc.m_Type1 })
                    {
                        if (req != null && GetComponent(req) == null) AddComponentInternal(req, true);
                    }
                }
            }
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour mb)
            {
                Serializer.FillDefaults(mb);
                if (!isAsset) Engine.behaviours.Add(mb);
                if (activeInHierarchy) Engine.Activate(this, mb);
            }
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public Component GetComponent(Type type)
        {
            foreach (var c in components)
            {
                if (type.IsInstanceOfType(c) && !c.destroyed) return c;
            }
            return null;
        }

        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            foreach (var c in components)
            {
                if (c is T t && !c.destroyed) list.Add(t);
            }
            return list.ToArray();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            var all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            Collect(this, list, includeInactive);
            return list.ToArray();
        }

        private static void Collect<T>(GameObject go, List<T> list, bool includeInactive)
        {
            if (!includeInactive && !go.activeInHierarchy) return;
            list.AddRange(go.GetComponents<T>());
            foreach (var child in go._transform.children.ToArray()) Collect(child.gameObject, list, includeInactive);
        }

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool received = false;
            foreach (var c in components.ToArray())
            {
                if (c is MonoBehaviour mb && !mb.destroyed)
                {
                    received |= Engine.CallMessage(mb, methodName, value);
                }
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }

        /// <summary>An active object by name, or by a path "a/b" that its own path ends with ("/a/b": from a root).</summary>
        public static GameObject Find(string name)
        {
            string[] path = name.TrimStart('/').Split('/');
            foreach (var go in Engine.objects.ToArray())
            {
                if (!go.activeInHierarchy) continue;
                Transform t = go.transform;
                int i = path.Length - 1;
                while (i >= 0 && t != null && t.gameObject.name == path[i])
                {
                    t = t.parentTransform;
                    i--;
                }
                if (i < 0 && (!name.StartsWith("/") || t == null)) return go;
            }
            return null;
        }

        public static GameObject FindWithTag(string tag)
        {
            var all = FindGameObjectsWithTag(tag);
            return all.Length > 0 ? all[0] : null;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.objects.FindAll(go => go.tag == tag && go.activeInHierarchy).ToArray();
        }
    }

    public class ScriptableObject : Object
    {
    }

    public class MissingComponentException : Exception
    {
        public MissingComponentException(string message) : base(message) { }
    }

    public enum SendMessageOptions
    {
        RequireReceiver,
        DontRequireReceiver
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentsInChildren<T>(includeInactive); }
        public bool CompareTag(string t) { return gameObject.CompareTag(t); }
    }

    public class Behaviour : Component
    {
        private bool _enabled = true;

        public bool enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled == value) return;
                _enabled = value;
                if (this is MonoBehaviour mb) Engine.EnabledChanged(mb);
            }
        }

        public bool isActiveAndEnabled { get { return _enabled && gameObject.activeInHierarchy; } }
    }

    public partial class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, enableNotified;
    }

    /// <summary>What the host registers for a scene root or a prefab (Serializer.Compose builds it).</summary>
    internal sealed class Contents
    {
        internal Type[] components, held;
        internal Action<GameObject> build;
    }

    /// <summary>What a saved scene or a deserialized component holds: defaults and placeholders.</summary>
    internal static class Serializer
    {
        internal static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (Type t = type; t != null && t.Assembly != typeof(Object).Assembly; t = t.BaseType)
            {
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (IsSerialized(f)) yield return f;
                }
            }
        }

        /// <summary>As Unity: public or [SerializeField], not readonly, and of a type Unity serializes.</summary>
        internal static bool IsSerialized(FieldInfo f)
        {
            return !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute)) && (f.IsPublic || f.IsDefined(typeof(SerializeField), true))
                && IsSerializableType(f.FieldType, true);
        }

        /// <summary>Primitives, enums, strings, engine values and objects, [Serializable] types, and one-level arrays and lists of them.</summary>
        private static bool IsSerializableType(Type t, bool allowCollection)
        {
            if (allowCollection && t.IsArray && t.GetArrayRank() == 1) return IsSerializableType(t.GetElementType(), false);
            if (allowCollection && IsList(t)) return IsSerializableType(t.GetGenericArguments()[0], false);
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
                || (t.Assembly == typeof(Object).Assembly && !typeof(Delegate).IsAssignableFrom(t))
                || (!typeof(Delegate).IsAssignableFrom(t) && !t.IsArray && !IsList(t) && t.IsDefined(typeof(SerializableAttribute), false) && !t.IsGenericTypeDefinition);
        }

        /// <summary>Engine and plug-in stand-in types: art and UI, blank placeholders where unset.</summary>
        internal static bool IsStandIn(Type t)
        {
            return t.Assembly == typeof(Object).Assembly
                || t.Assembly.GetCustomAttributes(typeof(AssemblyMetadataAttribute), false).Cast<AssemblyMetadataAttribute>().Any(a => a.Key == "StandIn");
        }

        private static bool IsList(Type t) { return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>); }

        /// <summary>Strings, arrays, lists, events and [Serializable] classes are never null after Unity deserializes a script.</summary>
        internal static void FillDefaults(MonoBehaviour mb)
        {
            foreach (var f in SerializedFields(mb.GetType()))
            {
                Type t = f.FieldType;
                if (f.GetValue(mb) != null) continue;
                if (t == typeof(string)) f.SetValue(mb, "");
                else if (t.IsArray && t.GetArrayRank() == 1) f.SetValue(mb, Array.CreateInstance(t.GetElementType(), 0));
                else if (IsList(t)) f.SetValue(mb, Activator.CreateInstance(t));
                else if (t.IsClass && !t.IsAbstract && (t.IsDefined(typeof(SerializableAttribute), false) || typeof(UnityEngine.Events.UnityEventBase).IsAssignableFrom(t)) && !typeof(Object).IsAssignableFrom(t) && !typeof(Delegate).IsAssignableFrom(t)
                    && t.GetConstructor(Type.EmptyTypes) != null)
                {
                    try { f.SetValue(mb, Activator.CreateInstance(t)); } catch (Exception) { }
                }
            }
        }

        /// <summary>
        /// Builds a registered scene root or prefab: its components, then the host's build step,
        /// then the unset references of every component in it: engine and plug-in types get blank
        /// placeholders, the project's own types are linked to what the object already holds, or
        /// get a new child where the type is among the held ones; other references stay null.
        /// </summary>
        internal static void Compose(GameObject root, Contents contents)
        {
            foreach (var t in contents.components) root.AddComponent(t);
            contents.build?.Invoke(root);
            var existing = root.GetComponentsInChildren<Component>(true);
            foreach (var c in existing)
            {
                if (!IsStandIn(c.GetType())) FillPlaceholders(c, 0, contents.held ?? Type.EmptyTypes, existing);
            }
            // Missing art: each image shows a blank sprite.
            foreach (var image in root.GetComponentsInChildren<UI.Image>(true))
            {
                image.sprite = image.sprite ?? new Sprite { name = image.name };
            }
        }

        /// <summary>Placeholders are named after the field; their own fields are filled down to MaxDepth.</summary>
        private static void FillPlaceholders(Component owner, int depth, Type[] held, Component[] existing)
        {
            const int MaxDepth = 3;
            foreach (var f in SerializedFields(owner.GetType()))
            {
                Type t = f.FieldType;
                object value = f.GetValue(owner);
                if (value is Object o ? o != null : value != null) continue;
                if (t == typeof(GameObject))
                {
                    var go = new GameObject(f.Name);
                    go.transform.SetParent(owner.transform, false);
                    f.SetValue(owner, go);
                }
                else if (typeof(Component).IsAssignableFrom(t) && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour))
                {
                    Type make = IsStandIn(t) ? (t.IsAbstract ? null : t) : held.FirstOrDefault(t.IsAssignableFrom);
                    Component linked = IsStandIn(t) ? null : existing.FirstOrDefault(e => t.IsInstanceOfType(e) && e != owner);
                    if (linked != null || make == null || (depth >= MaxDepth && !IsStandIn(t)))
                    {
                        if (linked != null) f.SetValue(owner, linked);
                        continue;
                    }
                    var go = new GameObject(f.Name);
                    go.transform.SetParent(owner.transform, false);
                    var c = go.GetComponent(make) ?? go.AddComponent(make);
                    f.SetValue(owner, c);
                    if (depth < MaxDepth) FillPlaceholders(c, depth + 1, held, existing);
                }
            }
        }
    }
}
