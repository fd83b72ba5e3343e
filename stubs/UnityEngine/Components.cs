// Stand-in for the Unity engine (not Unity's code): the camera, renderers, physics, audio and
// assets that the scripts use, in their plainest working form. Nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    // An orthographic camera over a fixed 1920 x 1080 screen; screen points start at the bottom left.
    public class Camera : Behaviour
    {
        const float ScreenWidth = 1920, ScreenHeight = 1080;
        public float orthographicSize = 5;

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            var unit = 2 * orthographicSize / ScreenHeight;
            return transform.position + new Vector3((position.x - ScreenWidth / 2) * unit, (position.y - ScreenHeight / 2) * unit, 0);
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("warning: " + message);
    }

    // Kept for the run.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> values = new();
        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out var v) ? v : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        public static void DeleteAll() => values.Clear();
    }

    // There are no asset files: a blank placeholder of the type, named for the path.
    public static class Resources
    {
        public static Object Load(string path, Type systemTypeInstance)
        {
            var asset = (Object)Activator.CreateInstance(systemTypeInstance, true);
            asset.name = path;
            return asset;
        }
    }

    // The renderer stand-in has every shader.
    public class Shader : Object
    {
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Material : Object
    {
        readonly Dictionary<string, float> floats;
        public Shader shader { get; }

        public Material(Shader shader)
        {
            this.shader = shader;
            name = shader.name;
            floats = new Dictionary<string, float>();
        }

        public Material(Material source)
        {
            shader = source.shader;
            name = source.name;
            floats = new Dictionary<string, float>(source.floats);
        }

        public void SetFloat(string name, float value) => floats[name] = value;
        public float GetFloat(string name) => floats.TryGetValue(name, out var v) ? v : 0;
    }

    public class Renderer : Component
    {
        Material _material;
        bool ownMaterial;
        public bool enabled = true;
        public string sortingLayerName = "Default";
        public Material sharedMaterial { get => _material; set { _material = value; ownMaterial = false; } }

        // Reading gives this renderer its own copy of the material, as in Unity.
        public Material material
        {
            get
            {
                if (!ownMaterial && _material != null) _material = new Material(_material);
                ownMaterial = true;
                return _material;
            }
            set => sharedMaterial = value;
        }

        public virtual Bounds bounds => new(transform.position, Vector3.zero);
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        public override Bounds bounds => new(transform.position, sprite == null ? Vector3.zero : sprite.bounds.size);
    }

    public class MeshRenderer : Renderer
    {
        // A text mesh's characters are a tenth of a unit wide and a line high.
        public override Bounds bounds
        {
            get
            {
                var lines = (GetComponent<TextMesh>()?.text ?? "").Split('\n');
                return new(transform.position, new Vector3(lines.Max(l => l.Length) * 0.1f * transform.localScale.x, lines.Length * 0.2f * transform.localScale.y, 0));
            }
        }
    }

    public class LineRenderer : Renderer
    {
    }

    public class SpriteMask : Renderer
    {
    }

    [RequireComponent(typeof(MeshRenderer))]
    public class TextMesh : Component
    {
        public string text;
        public Color color = Color.white;
        public Font font;
    }

    public class Sprite : Object
    {
        public Bounds bounds;
    }

    public class Font : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class Animator : Behaviour
    {
    }

    // The sound device's stand-in: playing prints the clip's name.
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public void Play() => Console.WriteLine($"sound: {clip?.name}");
    }

    public class Rigidbody2D : Component
    {
        const float FixedDeltaTime = 0.02f;
        public float mass = 1;
        public Vector2 velocity;

        // A force is applied over one physics step; the engine loop moves the body in later frames.
        public void AddForce(Vector2 force) => velocity += force * (FixedDeltaTime / mass);
    }

    // A box of the given size around the object's position.
    public class Collider2D : Behaviour
    {
        public Vector2 size = new(1, 1);

        public bool OverlapPoint(Vector2 point)
        {
            var p = transform.position;
            var s = transform.localScale;
            return Math.Abs(point.x - p.x) <= size.x * s.x / 2 && Math.Abs(point.y - p.y) <= size.y * s.y / 2;
        }
    }

    public static class Physics2D
    {
        // The most recently created collider wins where several overlap.
        public static Collider2D OverlapPoint(Vector2 point) =>
            EngineLoop.objects.Where(go => go.inScene && go.activeInHierarchy).Reverse()
                .Select(go => go.GetComponent<Collider2D>())
                .FirstOrDefault(c => c != null && c.enabled && c.OverlapPoint(point));
    }

    public class GUIContent
    {
        public string text;
        public GUIContent(string text) => this.text = text;
    }

    [Serializable]
    public class GUIStyle
    {
        public int fontSize = 12;

        // Characters are half the font size wide.
        public Vector2 CalcSize(GUIContent content) => new(content.text.Length * fontSize / 2f, fontSize);
    }

    public enum TextAnchor
    {
        UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    public abstract class PropertyAttribute : Attribute
    {
    }

    public class HeaderAttribute : PropertyAttribute
    {
        public HeaderAttribute(string header) { }
    }

    public class RangeAttribute : PropertyAttribute
    {
        public RangeAttribute(float min, float max) { }
    }

    public class CreateAssetMenuAttribute : Attribute
    {
        public string fileName, menuName;
        public int order;
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public readonly Type type;
        public RequireComponent(Type type) => this.type = type;
    }

    public class ExecuteInEditMode : Attribute
    {
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
    public delegate void UnityAction<T0, T1, T2, T3>(T0 arg0, T1 arg1, T2 arg2, T3 arg3);

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new();
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void RemoveAllListeners() => listeners.Clear();

        public void Invoke()
        {
            foreach (var call in listeners.ToArray()) call();
        }
    }
}
