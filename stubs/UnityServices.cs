// Stand-in for the Unity engine's services (UnityEngine: Time, Input, PlayerPrefs, Screen,
// Application, Debug, Random, GUI, GUIStyle, GUIUtility, Gizmos; UnityEngine.SceneManagement) and
// for the host's side of the engine: Host.Frame runs one frame of the player loop.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Keeps the engine's global services as plain statics in memory, so tests can drive the game
    /// without the engine. Tests set Input.held and Input.axes, and Host.Frame runs the component
    /// messages for one step. The tests then read back GUI.drawn, Gizmos.drawn, PlayerPrefs and
    /// Application.levelAsked, and Host.Reset puts every static back to its start between runs.
    /// </summary>
    public static class Time
    {
        public static float deltaTime, time, timeScale = 1;
    }

    public enum KeyCode { B, C, E, G, H, J, M, N, O, P, R, T, V, Space, LeftShift, LeftControl, RightControl, Mouse0, Mouse1 }

    /// <summary>Keyboard and axis state; the host sets held and axes.</summary>
    public static class Input
    {
        public static HashSet<KeyCode> held = new HashSet<KeyCode>();
        public static Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static HashSet<KeyCode> before = new HashSet<KeyCode>();
        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !before.Contains(key);
        public static bool GetKeyUp(KeyCode key) => !held.Contains(key) && before.Contains(key);
        /// <summary>
        /// An axis that was never set gives 0 here, unlike Unity, which throws an ArgumentException
        /// for an axis that is not set up.
        /// </summary>
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0;
    }

    /// <summary>Kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        /// <summary>
        /// Values stay in this dictionary for the run and are never written to disk, unlike Unity's
        /// PlayerPrefs.
        /// </summary>
        internal static Dictionary<string, int> ints = new Dictionary<string, int>();
        public static int GetInt(string key) => ints.TryGetValue(key, out int v) ? v : 0;
        public static void SetInt(string key, int value) => ints[key] = value;
    }

    public static class Screen
    {
        public static int width = 1280, height = 720;
    }

    public static class Application
    {
        /// <summary>Stand-in only: the level the game last asked to load.</summary>
        public static string levelAsked;
        /// <summary>
        /// Only records the name; unlike Unity, no level is loaded and the current objects stay.
        /// </summary>
        public static void LoadLevel(string name) => levelAsked = name;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.Error.WriteLine(message);
    }

    public static class Random
    {
        /// <summary>
        /// Seeded with 1, so every run draws the same numbers, unlike Unity's generator, which is
        /// not seeded the same way each run.
        /// </summary>
        internal static System.Random rng = new System.Random(1);
        public static int Range(int min, int max) => rng.Next(min, max);
    }

    [Serializable] public class GUIStyleState { public Color textColor = Color.white; }
    [Serializable] public class GUIStyle { public GUIStyleState normal = new GUIStyleState(); }

    /// <summary>Immediate-mode GUI; every draw of a frame is recorded in drawn.</summary>
    public static class GUI
    {
        public static Color color = Color.white;
        public static Matrix4x4 matrix = Matrix4x4.identity;
        public static List<(string kind, Rect rect, string text, Texture2D texture, Color color)> drawn = new List<(string, Rect, string, Texture2D, Color)>();
        public static void DrawTexture(Rect position, Texture2D image) => drawn.Add(("texture", position, null, image, color));
        public static void Label(Rect position, string text, GUIStyle style) => drawn.Add(("label", position, text, null, color));
        public static void Box(Rect position, string text) => drawn.Add(("box", position, text, null, color));
        public static string TextArea(Rect position, string text, GUIStyle style) { drawn.Add(("text", position, text, null, color)); return text; }
    }

    public static class GUIUtility
    {
        public static void RotateAroundPivot(float angle, Vector2 pivot)
        {
            float r = angle * (float)Math.PI / 180, c = (float)Math.Cos(r), s = (float)Math.Sin(r);
            var turn = new Matrix4x4 { m00 = c, m01 = -s, m10 = s, m11 = c, m03 = pivot.x - c * pivot.x + s * pivot.y, m13 = pivot.y - s * pivot.x - c * pivot.y };
            GUI.matrix = turn * GUI.matrix;
        }
    }

    public static class Gizmos
    {
        public static Color color = Color.white;
        public static List<(Vector3 from, Vector3 to, float radius, Color color)> drawn = new List<(Vector3, Vector3, float, Color)>();
        public static void DrawWireSphere(Vector3 center, float radius) => drawn.Add((center, center, radius, color));
        public static void DrawLine(Vector3 from, Vector3 to) => drawn.Add((from, to, 0, color));
    }

    /// <summary>Stand-in only: the host's side of the engine.</summary>
    public static class Host
    {
        internal static List<(MonoBehaviour target, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static List<(Object target, float due)> destroys = new List<(Object, float)>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        /// <summary>Runs one frame of dt seconds: Awake and Start once, FixedUpdate, the rigidbodies'
        /// step (gathered forces, then velocity), Update, LateUpdate, the Invokes and delayed
        /// Destroys that fall due, then OnGUI.</summary>
        public static void Frame(float dt)
        {
            Time.deltaTime = dt * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (MonoBehaviour b in Live()) if (!b.awoken) { b.awoken = true; Call(b, "Awake"); }
            foreach (MonoBehaviour b in Live()) if (b.enabled && !b.started) { b.started = true; Call(b, "Start"); }
            // FixedUpdate runs exactly once per frame here, unlike Unity, which runs it on a fixed
            // timestep, zero or more times in one frame.
            Run("FixedUpdate");
            foreach (Rigidbody r in Object.FindObjectsOfType<Rigidbody>())
            {
                r.velocity += r.force / r.mass * Time.deltaTime;
                r.force = Vector3.zero;
                r.transform.position += r.velocity * Time.deltaTime;
            }
            Run("Update");
            Run("LateUpdate");
            for (var i = Due(); i.target is object; i = Due())
            {
                invokes.Remove(i);
                if (i.target) Call(i.target, i.method);
            }
            foreach (var d in destroys.Where(d => d.due <= Time.time).ToList()) { destroys.Remove(d); Object.Destroy(d.target); }
            GUI.drawn.Clear();
            Run("OnGUI");
            Input.before = new HashSet<KeyCode>(Input.held);
        }

        /// <summary>Takes a GameObject out of the scene, as a prefab asset that Instantiate copies.</summary>
        public static void Prefab(GameObject go)
        {
            GameObject.scene.Remove(go);
            foreach (Transform child in go.transform.children) Prefab(child.gameObject);
        }

        /// <summary>Clears the scene and every engine state, for a new run.</summary>
        public static void Reset()
        {
            GameObject.scene.Clear();
            invokes.Clear();
            destroys.Clear();
            PlayerPrefs.ints.Clear();
            Input.held.Clear();
            Input.before.Clear();
            Input.axes.Clear();
            Time.time = 0;
            Time.timeScale = 1;
            Random.rng = new System.Random(1);
            GUI.drawn.Clear();
            Gizmos.drawn.Clear();
            AudioSource.played.Clear();
            Application.levelAsked = null;
        }

        static (MonoBehaviour target, string method, float due) Due() => invokes.Where(i => i.due <= Time.time).OrderBy(i => i.due).FirstOrDefault();

        static List<MonoBehaviour> Live() => GameObject.scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

        static void Run(string message)
        {
            foreach (MonoBehaviour b in Live()) if (b.enabled && b.started && b && b.gameObject.activeInHierarchy) Call(b, message);
        }

        /// <summary>Calls the named method, public or not, with the arguments or, failing that, none.</summary>
        internal static bool Call(MonoBehaviour b, string name, params object[] args)
        {
            MethodInfo m = Find(b.GetType(), name, args.Length) ?? (args.Length > 0 ? Find(b.GetType(), name, 0) : null);
            if (m == null) return false;
            try { m.Invoke(b, m.GetParameters().Length == 0 ? null : args); }
            catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
            return true;
        }

        static MethodInfo Find(Type type, string name, int count)
        {
            if (methods.TryGetValue((type, name, count), out MethodInfo m)) return m;
            for (Type t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == count);
            return methods[(type, name, count)] = m;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene { public string name; }

    public static class SceneManager
    {
        /// <summary>Stand-in only: the name of the scene the host has loaded.</summary>
        public static string activeScene = "Game";
        public static Scene GetActiveScene() => new Scene { name = activeScene };
    }
}
