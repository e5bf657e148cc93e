// Stand-in for the Unity engine: time, input, GUI record, screen, physics queries, resources,
// player preferences, application and logging.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>
        /// Fixed at one sixtieth of a second here; in Unity it is the measured length of the last
        /// frame.
        /// </summary>
        public static float deltaTime { get { return 1f / 60f; } }
        /// <summary>The time so far: frames stepped times deltaTime.</summary>
        public static float fixedTime { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine(message); }
        /// <summary>Draws nothing.</summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration, bool depthTest) { }
    }

    public enum KeyCode { None, A, D, F, Q, R, S, Space, Escape }

    public struct Touch
    {
        public Vector2 position;
    }

    /// <summary>Fed by the host each frame.</summary>
    public static class Input
    {
        static HashSet<KeyCode> held = new HashSet<KeyCode>(), heldBefore = new HashSet<KeyCode>();
        static bool mouseDown;
        static Touch[] touches = new Touch[0];
        public static Vector3 mousePosition { get; private set; }

        /// <summary>The host's input for the next frame; positions from the bottom-left.</summary>
        public static void Feed(IEnumerable<KeyCode> keys, bool mousePressed, Vector2 mouse, Vector2[] fingers)
        {
            heldBefore = held;
            held = new HashSet<KeyCode>(keys);
            mouseDown = mousePressed;
            // The position changes only while the button is reported pressed, whereas Unity tracks
            // the pointer every frame.
            if (mousePressed) mousePosition = mouse;
            touches = Array.ConvertAll(fingers, p => new Touch { position = p });
        }
        internal static void Clear() { Feed(new KeyCode[0], false, Vector2.zero, new Vector2[0]); Feed(new KeyCode[0], false, Vector2.zero, new Vector2[0]); mousePosition = Vector3.zero; }
        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return held.Contains(key) && !heldBefore.Contains(key); }
        /// <summary>
        /// Any button but 0 always gives false here, unlike Unity, which also reports buttons 1 and
        /// 2.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
        public static int touchCount { get { return touches.Length; } }
        public static Touch GetTouch(int index) { return touches[index]; }
    }

    public static class Screen
    {
        public static int width = 1280, height = 800;
        public static bool fullScreen = true;
    }

    public enum TextAnchor { LowerCenter, MiddleLeft, MiddleCenter, MiddleRight }

    public class GUIStyleState
    {
        public Color textColor;
    }

    public class GUIStyle
    {
        public GUIStyleState normal = new GUIStyleState();
        public TextAnchor alignment;
        public int fontSize;
    }

    /// <summary>One texture or label drawn in the frame.</summary>
    public class Drawing
    {
        public string texture, text;
        public Rect rect;
        public float alpha, rotation;
        public override string ToString()
        {
            string what = text != null ? "label \"" + text + "\"" : "texture " + (texture ?? "(none)");
            string extra = (alpha < 0.999f ? " alpha " + alpha.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture) : "")
                + (Math.Abs(rotation) > 0.01f ? " rotated " + rotation.ToString("0.#", System.Globalization.CultureInfo.InvariantCulture) : "");
            return what + " at " + rect + extra;
        }
    }

    /// <summary>Records what is drawn in the frame.</summary>
    public static class GUI
    {
        public static Color color = Color.white;
        public static Matrix4x4 matrix = Matrix4x4.identity;
        public static readonly List<Drawing> drawn = new List<Drawing>();

        public static void DrawTexture(Rect position, Texture image)
        {
            drawn.Add(new Drawing { texture = image == null ? null : image.name, rect = position, alpha = color.a, rotation = matrix.rotation });
        }
        public static void Label(Rect position, string text, GUIStyle style)
        {
            // The style is ignored here, so size, alignment and text colour do not reach the
            // record; only GUI.color's alpha and the matrix rotation do.
            drawn.Add(new Drawing { text = text, rect = position, alpha = color.a, rotation = matrix.rotation });
        }
        internal static void BeginFrame() { drawn.Clear(); color = Color.white; matrix = Matrix4x4.identity; }
    }

    public static class GUIUtility
    {
        public static void RotateAroundPivot(float angle, Vector2 pivotPoint)
        {
            float r = angle * Mathf.Deg2Rad, c = Mathf.Cos(r), s = Mathf.Sin(r);
            Matrix4x4 rot = new Matrix4x4 { m00 = c, m01 = -s, m10 = s, m11 = c, m03 = pivotPoint.x - c * pivotPoint.x + s * pivotPoint.y, m13 = pivotPoint.y - s * pivotPoint.x - c * pivotPoint.y };
            GUI.matrix = rot * GUI.matrix;
        }
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray.origin, ray.direction, out hitInfo, float.PositiveInfinity); }

        /// <summary>
        /// The nearest enabled collider along the ray within the distance, leaving out those the ray
        /// starts inside and those on the Ignore Raycast layer.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance)
        {
            hitInfo = new RaycastHit();
            Vector3 d = direction.normalized;
            if (d == Vector3.zero) return false;
            float best = distance;
            bool found = false;
            foreach (Collider c in Engine.Colliders())
            {
                if (c.gameObject.layer == 2) continue;
                Vector3 oc = origin - c.transform.position;
                float cc = Vector3.Dot(oc, oc) - c.radius * c.radius;
                if (cc <= 0) continue;
                float b = Vector3.Dot(oc, d), disc = b * b - cc;
                if (disc < 0) continue;
                float t = -b - Mathf.Sqrt(disc);
                if (t < 0 || t > best) continue;
                best = t; found = true;
                hitInfo = new RaycastHit { point = origin + d * t, collider = c };
            }
            return found;
        }
    }

    public static class Resources
    {
        /// <summary>A Texture2D named path where Resources/ beside the build holds path.png, else null.</summary>
        public static Object Load(string path)
        {
            if (!File.Exists(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png"))) return null;
            return new Texture2D { name = path };
        }
    }

    /// <summary>Kept in a plain text file in the working folder, one "key=value" a line.</summary>
    public static class PlayerPrefs
    {
        public static string path = "PlayerPrefs.txt";

        static Dictionary<string, string> Read()
        {
            Dictionary<string, string> d = new Dictionary<string, string>();
            if (File.Exists(path))
                foreach (string line in File.ReadAllLines(path))
                {
                    int i = line.IndexOf('=');
                    if (i > 0) d[line.Substring(0, i)] = line.Substring(i + 1);
                }
            return d;
        }
        static void Write(string key, string value)
        {
            Dictionary<string, string> d = Read();
            d[key] = value;
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, string> kv in d) lines.Add(kv.Key + "=" + kv.Value);
            File.WriteAllLines(path, lines);
        }
        public static int GetInt(string key) { int v; string s; Read().TryGetValue(key, out s); int.TryParse(s, out v); return v; }
        public static void SetInt(string key, int value) { Write(key, value.ToString()); }
        public static string GetString(string key) { string s; return Read().TryGetValue(key, out s) ? s : ""; }
        public static void SetString(string key, string value) { Write(key, value); }
    }

    public static class Application
    {
        /// <summary>Loads the host's scene of that name at the end of the frame.</summary>
        public static void LoadLevel(string name) { Engine.pendingLevel = name; }
        public static void Quit() { Engine.quit = true; }
    }
}
