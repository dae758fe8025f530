// Stand-in for the Unity engine's value types, built-in components and services: vectors, time,
// input, camera, 2D physics queries, saved preferences, resources, scenes, UI, sound, the phone-side
// hooks (AndroidJavaClass) and the game service's leaderboard (Social). Only what the game calls.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero => default;
        public float magnitude => MathF.Sqrt(x * x + y * y);
        /// <summary>
        /// Only an exact zero length gives zero in this stub; Unity also gives zero for any length
        /// up to 1e-5.
        /// </summary>
        public Vector2 normalized => magnitude > 0 ? this * (1 / magnitude) : zero;
        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
        public static Vector2 operator *(Vector2 a, float k) => new Vector2(a.x * k, a.y * k);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public override string ToString() => $"({x:0.##}, {y:0.##})";
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => default;
        public static Vector3 forward => new Vector3(0, 0, 1);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float k) => new Vector3(a.x * k, a.y * k, a.z * k);
        /// <summary>
        /// Prints only x and y in this stub, unlike Unity, which prints z as well.
        /// </summary>
        public override string ToString() => $"({x:0.##}, {y:0.##})";
    }

    /// <summary>A rotation held as its Euler angles in degrees.</summary>
    public struct Quaternion
    {
        public Vector3 eulerAngles;
        public static Quaternion identity => default;
        public static Quaternion Euler(float x, float y, float z) => Euler(new Vector3(x, y, z));
        public static Quaternion Euler(Vector3 euler) => new Quaternion { eulerAngles = euler };
    }

    public static class Mathf
    {
        public const float Rad2Deg = 180 / MathF.PI;
        public static float Atan2(float y, float x) => MathF.Atan2(y, x);
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white => new Color(1, 1, 1);
        public static implicit operator Color(Color32 c) => new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
    }

    public struct Color32
    {
        public byte r, g, b, a;
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public class Texture2D : Object
    {
        public int width, height;
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Sprite : Object
    {
        public Texture2D texture;
        /// <summary>
        /// Rect, pivot and pixelsPerUnit are ignored in this stub; Unity cuts the sprite to the
        /// rect and places it by the pivot and scale.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) => new Sprite { texture = texture, name = texture.name };
    }

    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get; internal set; }
        internal static float unscaledDeltaTime;
    }

    public static class Random
    {
        static System.Random random = new();
        public static void InitState(int seed) => random = new System.Random(seed);
        // With min above max the range runs the other way: Range(21, 11) gives 12..21.
        public static int Range(int min, int max) => min <= max ? (min == max ? min : random.Next(min, max)) : random.Next(max + 1, min + 1);
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
        public static float value => (float)random.NextDouble();
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        public static event Action quitting;
        public static string loadedLevelName => SceneManagement.SceneManager.GetActiveScene().name;
        public static void Quit() { Debug.Log("Application.Quit"); quitting?.Invoke(); }
    }

    /// <summary>Saved values, kept in memory for the session.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> values = new();
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out var v) ? v : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        public static void DeleteKey(string key) => values.Remove(key);
        public static void DeleteAll() => values.Clear();
    }

    /// <summary>The assets that the start registered under their paths.</summary>
    public static class Resources
    {
        public static readonly Dictionary<string, Object> assets = new();
        public static T Load<T>(string path) where T : Object => assets.TryGetValue(path, out var o) ? o as T : null;
    }

    public enum KeyCode { Escape = 27 }
    public enum TouchPhase { Began, Moved, Stationary, Ended }

    public struct Touch
    {
        public int fingerId;
        public TouchPhase phase;
        public Vector2 position;
    }

    /// <summary>Input for one frame, fed by the start. A finger that stays down is reported as
    /// Stationary on the frames after its last event, until it ends.</summary>
    public static class Input
    {
        static readonly HashSet<KeyCode> keys = new();
        static readonly HashSet<int> buttons = new();
        static readonly List<Touch> touches = new();
        public static void Press(KeyCode key) => keys.Add(key);
        public static void Click(int button) => buttons.Add(button);
        public static void Feed(Touch touch)
        {
            int i = touches.FindIndex(t => t.fingerId == touch.fingerId);
            if (i < 0) touches.Add(touch); else touches[i] = touch;
        }
        public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
        public static bool GetMouseButtonDown(int button) => buttons.Contains(button);
        public static int touchCount => touches.Count;
        public static Touch GetTouch(int index) => touches[index];
        internal static void EndFrame()
        {
            keys.Clear();
            buttons.Clear();
            touches.RemoveAll(t => t.phase == TouchPhase.Ended);
            for (int i = 0; i < touches.Count; i++) touches[i] = touches[i] with { phase = TouchPhase.Stationary };
        }
    }

    /// <summary>An orthographic camera; screen pixel (0, 0) is the bottom left.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 25;
        public int pixelWidth = 1600, pixelHeight = 900;
        /// <summary>
        /// Takes the first active object with a Camera in this stub, unlike Unity, which looks for
        /// an enabled camera tagged MainCamera.
        /// </summary>
        public static Camera main => Engine.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c is not null);
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float unit = orthographicSize * 2 / pixelHeight;
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x - pixelWidth / 2f) * unit, c.y + (p.y - pixelHeight / 2f) * unit, p.z);
        }
    }

    /// <summary>A circle of the given radius around its object.</summary>
    public class Collider2D : Behaviour
    {
        public float radius = 0.5f;
    }

    public static class Physics2D
    {
        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius) => Engine.Colliders().Where(c => Engine.Overlap(c, point, radius)).ToArray();
    }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
    }

    public class Animator : Behaviour { }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    /// <summary>Stand-in for the phone side's ad and event hooks: it logs each call.</summary>
    public class AndroidJavaClass : IDisposable
    {
        readonly string class_name;
        public AndroidJavaClass(string class_name) { this.class_name = class_name; }
        public void CallStatic(string method, params object[] args) => Debug.Log($"[{class_name}] {method}({string.Join(", ", args)})");
        public void Dispose() { }
    }

    /// <summary>Stand-in for the game service's leaderboards: each board keeps its best score.</summary>
    public static class Social
    {
        public static readonly Dictionary<string, long> best_scores = new();
        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            if (!best_scores.TryGetValue(board, out var best) || score > best) best_scores[board] = score;
            callback(true);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene { public string name; }

    public static class SceneManager
    {
        internal static string active = "";
        public static Scene GetActiveScene() => new Scene { name = active };
        // The load happens at the end of the current frame.
        public static void LoadScene(string name) => Engine.Load(name);
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
        public float fillAmount = 1;
    }
}
