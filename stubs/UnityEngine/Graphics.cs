// Stand-in for the Unity engine (UnityEngine, UnityEngine.Rendering): rendering, audio, animation and physics types as plain holders; nothing is drawn, played or simulated.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Sprite : Object
    {
        /// <summary>
        /// Every sprite reports the same 100 by 100 pixel rect and a unit-sized bounds at the
        /// origin; Unity reports each sprite's own rect and size.
        /// </summary>
        public Rect textureRect { get { return new Rect(0, 0, 100, 100); } }
        public Bounds bounds { get { return new Bounds(Vector3.zero, new Vector3(1, 1, 0)); } }
    }

    public class Material : Object
    {
        private readonly Dictionary<string, float> _floats = new Dictionary<string, float>();

        public float GetFloat(string name) { return _floats.TryGetValue(name, out float v) ? v : 0f; }
        public void SetFloat(string name, float value) { _floats[name] = value; }
    }

    public class AudioClip : Object
    {
    }

    public class Font : Object
    {
        public void RequestCharactersInTexture(string characters, int size, FontStyle style) { }

        /// <summary>Every glyph advances half the font size.</summary>
        public bool GetCharacterInfo(char ch, out CharacterInfo info, int size)
        {
            info = new CharacterInfo { advance = size / 2 };
            return true;
        }
    }

    public struct CharacterInfo
    {
        public int advance;
    }

    public enum FontStyle
    {
        Normal
    }

    public class Camera : Behaviour
    {
        public float orthographicSize { get; set; } = 5f;
        public float fieldOfView { get; set; } = 60f;

        /// <summary>The first active camera tagged MainCamera, else the first active camera.</summary>
        public static Camera main
        {
            get
            {
                Camera any = null;
                foreach (var go in Engine.objects)
                {
                    var cam = go.activeInHierarchy ? go.GetComponent<Camera>() : null;
                    if (cam != null && cam.enabled)
                    {
                        if (go.CompareTag("MainCamera")) return cam;
                        // Falling back to an untagged camera differs from Unity, where Camera.main
                        // is null when no enabled camera is tagged MainCamera.
                        any = any ?? cam;
                    }
                }
                return any;
            }
        }

        /// <summary>Orthographic projection onto the 1280x720 screen, centred on the camera.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 d = position - transform.position;
            float pixelsPerUnit = Screen.height / (2f * orthographicSize);
            return new Vector3(Screen.width / 2f + d.x * pixelsPerUnit, Screen.height / 2f + d.y * pixelsPerUnit, d.z);
        }
    }

    public enum RenderMode
    {
        ScreenSpaceOverlay,
        ScreenSpaceCamera,
        WorldSpace
    }

    public class Canvas : Behaviour
    {
        public Camera worldCamera { get; set; }
        public float planeDistance { get; set; } = 100f;
        public RenderMode renderMode { get; set; }
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public int sortingOrder { get; set; }
        public Material material { get; set; } = new Material();
        public Material[] sharedMaterials { get; set; } = new Material[0];

        /// <summary>A unit box at the object's position, scaled with it.</summary>
        public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }

    public class MeshRenderer : Renderer
    {
    }

    public struct AnimatorStateInfo
    {
        /// <summary>
        /// Always false here; Unity compares the name with the current state's name or path.
        /// </summary>
        public bool IsName(string name) { return false; }
    }

    /// <summary>Holds parameters only; no state machine runs.</summary>
    public class Animator : Behaviour
    {
        /// <summary>
        /// Uses .NET's string hash rather than Unity's, so the ids differ from Unity's and may
        /// change between runs.
        /// </summary>
        public static int StringToHash(string name) { return name.GetHashCode(); }
        public void SetTrigger(string name) { }
        public void SetTrigger(int id) { }
        public void SetBool(string name, bool value) { }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(); }
    }

    /// <summary>Nothing is simulated, so no particle is ever alive.</summary>
    public class ParticleSystem : Component
    {
        public struct MinMaxCurve
        {
            public float constantMin { get; set; }
            public float constantMax { get; set; }
        }

        public struct EmissionModule
        {
            public MinMaxCurve rate { get; set; }
        }

        public struct ShapeModule
        {
            public float radius { get; set; }
        }

        public float startLifetime { get; set; } = 5f;
        public Color startColor { get; set; } = Color.white;
        /// <summary>
        /// Each read gives a fresh default module, so values set on it are lost; Unity's modules
        /// write through to the particle system.
        /// </summary>
        public EmissionModule emission { get { return new EmissionModule(); } }
        public ShapeModule shape { get { return new ShapeModule(); } }
        public void Play() { }
        public void Play(bool withChildren) { }
        public void Stop() { }
        public void Stop(bool withChildren) { }
        public void Clear(bool withChildren) { }
        public bool IsAlive(bool withChildren) { return false; }
    }

    public class AudioSource : Behaviour
    {
        public bool mute { get; set; }
        public float volume { get; set; } = 1f;
        public AudioClip clip { get; set; }
        public void Play() { }
        public void Stop() { }
        public void PlayOneShot(AudioClip clip) { }
    }

    public class AudioListener : Behaviour
    {
    }

    public class Collider : Component
    {
    }

    public class SphereCollider : Collider
    {
        public float radius { get; set; } = 0.5f;
    }

    public class Collider2D : Behaviour
    {
        public Vector2 offset { get; set; }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = new Vector2(1, 1);
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = 0.5f;
    }

    public class PolygonCollider2D : Collider2D
    {
        public Vector2[] GetPath(int index) { return new Vector2[0]; }
    }

    public class GUIStyle
    {
        public int fontSize { get; set; }
    }

    public static class GUI
    {
        public static void Label(Rect position, string text, GUIStyle style) { }
    }

    public static class Gizmos
    {
        public static Color color { get; set; }
        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawWireCube(Vector3 center, Vector3 size) { }
    }

    public static class RectTransformUtility
    {
        /// <summary>Without a camera a world position is already in screen pixels.</summary>
        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint)
        {
            return cam == null ? (Vector2)worldPoint : (Vector2)cam.WorldToScreenPoint(worldPoint);
        }

        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            localPoint = rect.InverseTransformPoint(screenPoint);
            return true;
        }
    }
}

namespace UnityEngine.Rendering
{
    public class SortingGroup : Behaviour
    {
        public int sortingOrder { get; set; }
    }
}
