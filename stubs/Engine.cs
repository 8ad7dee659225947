// A plain stand-in for Unity's engine services (time, input, screen, application, resources,
// camera, colliders and 2D ray hits) and its rendering, audio and GUI components, which only hold
// state here: nothing is drawn or heard. It is not Unity.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class Time
    {
        internal static float frameTime;

        /// <summary>
        /// Always 1/60 in this stub, whatever time passes between frames; Unity gives the measured
        /// length of the last frame.
        /// </summary>
        public static float deltaTime { get { return 1f / 60f; } }

        public static float time { get { return frameTime; } }
    }

    public enum KeyCode
    {
        None = 0,
        Escape = 27
    }

    public class Input
    {
        public static Vector3 mousePosition { get { return Player.mousePosition; } }

        public static bool GetKeyDown(KeyCode key)
        {
            return Player.keyDown == key && key != KeyCode.None;
        }

        public static bool GetMouseButtonDown(int button)
        {
            // Only the left button (0) can report a press here; Unity also reports the right and
            // middle buttons.
            return button == 0 && Player.mouseDown;
        }
    }

    public sealed class Screen
    {
        /// <summary>
        /// The screen is always 1280 by 720 in this stub; Unity reports the real window size.
        /// </summary>
        public static int width { get { return 1280; } }

        public static int height { get { return 720; } }
    }

    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English,
        Estonian, Faroese, Finnish, French, German, Greek, Hebrew, Icelandic = 19, Indonesian, Italian,
        Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian,
        SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese,
        ChineseSimplified, ChineseTraditional, Unknown, Hungarian = 18
    }

    public class Application
    {
        public static string persistentDataPath { get { return Player.dataPath; } }

        public static SystemLanguage systemLanguage { get { return Player.language; } }

        public static void OpenURL(string url)
        {
            Console.WriteLine("Open URL: " + url);
            Player.openedUrls.Add(url);
        }

        public static void Quit()
        {
            Player.quitRequested = true;
        }
    }

    public class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        internal static void LogError(object message)
        {
            Console.Error.WriteLine(message);
        }
    }

    public sealed class HideInInspector : Attribute { }

    public sealed class ExecuteInEditMode : Attribute { }

    public class TextAsset : Object
    {
        internal string content;

        public string text { get { return content; } }
    }

    public sealed class Resources
    {
        static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

        public static T[] FindObjectsOfTypeAll<T>() where T : Object
        {
            var found = new List<T>();
            // Only scene GameObjects and their components are searched here, inactive ones
            // included; Unity also returns loaded assets such as textures, sprites and text
            // assets.
            foreach (GameObject go in Player.objects.ToArray())
            {
                if (go.destroyed) continue;
                if (go is T g) found.Add(g);
                foreach (Component c in go.components)
                    if (c is T t) found.Add(t);
            }
            return found.ToArray();
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        // A text file under Resources gives a TextAsset; art (sprites, sounds, textures) is not
        // shipped, so a request for it gets a blank placeholder named after its path. An untyped
        // request gets an AudioClip placeholder, unless its folder holds text files.
        public static Object Load(string path)
        {
            return Load(path, null);
        }

        static Object Load(string path, Type type)
        {
            foreach (string ext in new[] { ".txt", ".json", ".bytes", ".xml", ".csv" })
            {
                string file = Path.Combine(Root, path + ext);
                if (File.Exists(file) && (type == null || type.IsAssignableFrom(typeof(TextAsset))))
                    return new TextAsset { objectName = Path.GetFileName(path), content = File.ReadAllText(file) };
            }
            if (type == typeof(Sprite)) return new Sprite { objectName = path, texture = new Texture2D(100, 100, TextureFormat.RGB24, false) };
            if (type == typeof(Texture2D) || type == typeof(Texture)) return new Texture2D(100, 100, TextureFormat.RGB24, false) { objectName = path };
            if (type == typeof(AudioClip)) return new AudioClip { objectName = path };
            string folder = Path.GetDirectoryName(Path.Combine(Root, path));
            if (type == null && !Directory.Exists(folder)) return new AudioClip { objectName = path };
            return null;
        }
    }

    public sealed class Camera : Behaviour
    {
        float size = 5f;

        public static Camera current { get; internal set; }

        public static Camera main
        {
            get
            {
                foreach (Camera c in Player.Live<Camera>())
                    if (c.enabled && c.go.tag == "MainCamera" && c.go.activeInHierarchy) return c;
                return null;
            }
        }

        public float orthographicSize { get { return size; } set { size = value; } }

        public RenderTexture targetTexture { get; set; }

        public void Render() { }

        float UnitsPerPixel { get { return 2f * size / Screen.height; } }

        /// <summary>
        /// The camera is treated as orthographic, looking along +z with no rotation, at
        /// orthographicSize world units per half screen height. Unity also applies the camera's
        /// rotation and a perspective projection when one is set.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (position.x - Screen.width / 2f) * UnitsPerPixel,
                c.y + (position.y - Screen.height / 2f) * UnitsPerPixel, c.z + position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 c = transform.position;
            return new Vector3((position.x - c.x) / UnitsPerPixel + Screen.width / 2f,
                (position.y - c.y) / UnitsPerPixel + Screen.height / 2f, position.z - c.z);
        }

        public Ray ScreenPointToRay(Vector3 pos)
        {
            return new Ray(ScreenToWorldPoint(new Vector3(pos.x, pos.y, 0)), Vector3.forward);
        }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    public sealed class BoxCollider : Collider
    {
        internal Vector3 size = Vector3.one;

        internal bool Holds(Vector3 world)
        {
            Vector3 p = transform.InverseTransformPoint(world);
            return Math.Abs(p.x) <= size.x / 2 && Math.Abs(p.y) <= size.y / 2;
        }
    }

    public class Collider2D : Behaviour
    {
        public Vector2 offset { get; set; }
    }

    public sealed class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = new Vector2(1, 1);

        internal void FitSprite()
        {
            SpriteRenderer r = gameObject.GetComponent<SpriteRenderer>();
            if (r != null && r.sprite != null) size = r.sprite.size;
        }

        internal bool Holds(Vector3 world)
        {
            Vector3 p = transform.InverseTransformPoint(world);
            return Math.Abs(p.x - offset.x) <= size.x / 2 && Math.Abs(p.y - offset.y) <= size.y / 2;
        }
    }

    public struct RaycastHit2D
    {
        internal Collider2D hit;

        public Collider2D collider { get { return hit; } }
    }

    public class Physics2D
    {
        /// <summary>
        /// Only enabled BoxCollider2D components on active objects are tested, at the ray's origin
        /// alone, with distance ignored and hits sorted by z. Unity tests every Collider2D type
        /// along the ray up to the distance.
        /// </summary>
        public static RaycastHit2D[] GetRayIntersectionAll(Ray ray, float distance)
        {
            var hits = new List<BoxCollider2D>();
            foreach (BoxCollider2D b in Player.Live<BoxCollider2D>())
                if (b.enabled && b.gameObject.activeInHierarchy && b.Holds(ray.origin)) hits.Add(b);
            hits.Sort((a, b) => a.transform.position.z.CompareTo(b.transform.position.z));
            return hits.ConvertAll(b => new RaycastHit2D { hit = b }).ToArray();
        }
    }

    public sealed class Font : Object { }

    public sealed class AudioClip : Object { }

    public class AudioBehaviour : Behaviour { }

    public sealed class AudioSource : AudioBehaviour
    {
        public AudioClip clip { get; set; }
        public bool mute { get; set; }
        public float pitch { get; set; } = 1f;
        public float volume { get; set; } = 1f;

        public void Play()
        {
        }

        public void Stop()
        {
        }
    }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public enum TextureFormat
    {
        RGB24 = 3
    }

    public sealed class Texture2D : Texture
    {
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            this.width = width;
            this.height = height;
        }

        public void Apply() { }

        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps) { }
    }

    public class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth)
        {
            this.width = width;
            this.height = height;
        }

        public static RenderTexture active { get; set; }
    }

    public sealed class Sprite : Object
    {
        internal Vector2 size = new Vector2(1, 1);

        public Texture2D texture { get; internal set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture, size = new Vector2(rect.width / 100f, rect.height / 100f) };
        }
    }

    public class Material : Object
    {
        public Texture mainTexture { get; set; }

        public void SetVector(string name, Vector4 value)
        {
        }
    }

    public class Renderer : Component
    {
        Material mat;

        public bool enabled { get; set; } = true;
        public Material material { get { return mat ?? (mat = new Material()); } set { mat = value; } }
        public string sortingLayerName { get; set; } = "Default";
        public int sortingOrder { get; set; }
    }

    public sealed class SpriteRenderer : Renderer
    {
        public Color color { get; set; } = Color.white;
        public Sprite sprite { get; set; }
    }

    public class MeshRenderer : Renderer { }

    public sealed class LineRenderer : Renderer
    {
        internal Vector3[] positions = new Vector3[0];

        public float startWidth { get; set; } = 1f;
        public float endWidth { get; set; } = 1f;
        public int numCapVertices { get; set; }
        public int numCornerVertices { get; set; }
        public bool useWorldSpace { get; set; } = true;

        public int numPositions
        {
            get { return positions.Length; }
            set { Array.Resize(ref positions, value); }
        }

        public void SetPosition(int index, Vector3 position)
        {
            positions[index] = position;
        }
    }

    public sealed class ParticleSystem : Component
    {
        public bool enableEmission { get; set; } = true;

        public void Play()
        {
        }
    }

    public class Animator : Behaviour { }

    public sealed class Light : Behaviour
    {
        public float intensity { get; set; } = 1f;
    }

    public sealed class Canvas : Behaviour { }

    public class GUI
    {
        public static Color color { get; set; } = Color.white;
        public static int depth { get; set; }

        public static void DrawTexture(Rect position, Texture image) { }
    }
}
