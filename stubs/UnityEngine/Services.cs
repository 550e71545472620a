/*
 * Stand-in for the engine's services, headless: logging, PlayerPrefs (kept in a file that the host
 * names, in memory when none is), input set by the host, an orthographic camera, 2D point overlap
 * over box colliders, OnGUI buttons, scene loading, yield instructions, and the screen and sound
 * components, whose state the host prints instead of drawing or playing it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) => Engine.Out.WriteLine(message);
        public static void LogError(object message) => Engine.Out.WriteLine("ERROR " + message);
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, string> values = new Dictionary<string, string>();
        static string file;

        /// <summary>Keeps the prefs in this file (read now, written on every change); null keeps them in memory.</summary>
        public static void UseFile(string path)
        {
            file = path;
            values.Clear();
            if (path == null || !File.Exists(path)) return;
            foreach (string line in File.ReadAllLines(path))
            {
                int tab = line.IndexOf('\t');
                if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1);
            }
        }

        public static int GetInt(string key, int defaultValue = 0) =>
            values.TryGetValue(key, out string v) && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i) ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) =>
            values.TryGetValue(key, out string v) && float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : defaultValue;
        public static void SetInt(string key, int value) => Set(key, value.ToString(CultureInfo.InvariantCulture));
        public static void SetFloat(string key, float value) => Set(key, value.ToString("R", CultureInfo.InvariantCulture));

        static void Set(string key, string value)
        {
            values[key] = value;
            if (file != null) File.WriteAllLines(file, values.Select(p => p.Key + "\t" + p.Value));
        }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
        public float deltaTime;
    }

    public static class Input
    {
        static bool down, up, held;
        static Vector3 pointer;
        public static Touch[] touches { get; private set; } = new Touch[0];
        public static Vector3 mousePosition => pointer;
        public static bool GetMouseButtonDown(int button) => button == 0 && down;
        public static bool GetMouseButtonUp(int button) => button == 0 && up;
        public static bool GetMouseButton(int button) => button == 0 && held;

        /// <summary>The host's mouse: pressed or released at a screen point in the next frame, or moved while held.</summary>
        public static void SetMouse(Vector3 position, bool pressed)
        {
            down = pressed && !held;
            up = !pressed && held;
            held = pressed;
            pointer = position;
        }
        internal static void EndFrame() { down = up = false; touches = new Touch[0]; }
        internal static void Clear() { EndFrame(); held = false; }
    }

    public static class Screen
    {
        public static int width = 1280, height = 720;
    }

    public sealed class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public static Camera main => Engine.Objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
        float UnitsPerPixel => 2f * orthographicSize / Screen.height;
        public Vector3 ScreenToWorldPoint(Vector3 p) => new Vector3(
            transform.position.x + (p.x - Screen.width / 2f) * UnitsPerPixel,
            transform.position.y + (p.y - Screen.height / 2f) * UnitsPerPixel, p.z);
        public Vector3 WorldToScreenPoint(Vector3 p) => new Vector3(
            Screen.width / 2f + (p.x - transform.position.x) / UnitsPerPixel,
            Screen.height / 2f + (p.y - transform.position.y) / UnitsPerPixel, p.z);
    }

    public class Collider2D : Behaviour { }

    /// <summary>An axis-aligned box: the transform's position plus offset, size times scale.</summary>
    public sealed class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        public Vector2 offset;
        public bool OverlapPoint(Vector2 p)
        {
            Vector3 c = transform.position, s = transform.localScale;
            float hw = Math.Abs(size.x * s.x) / 2, hh = Math.Abs(size.y * s.y) / 2;
            return Math.Abs(p.x - c.x - offset.x) <= hw && Math.Abs(p.y - c.y - offset.y) <= hh;
        }
    }

    public static class Physics2D
    {
        public static int OverlapPointNonAlloc(Vector2 point, Collider2D[] results)
        {
            int n = 0;
            foreach (GameObject g in Engine.Objects.Where(o => o.activeInHierarchy).ToList())
            {
                BoxCollider2D box = g.GetComponent<BoxCollider2D>();
                if (box != null && box.enabled && box.OverlapPoint(point) && n < results.Length) results[n++] = box;
            }
            return n;
        }
    }

    public static class GUI
    {
        /// <summary>True in the OnGUI call of the frame in which the host clicks this label.</summary>
        public static bool Button(Rect position, string text)
        {
            Engine.GuiLabels.Add(text);
            return Engine.GuiClick == text;
        }
    }

    /// <summary>Art is not drawn here: a sprite is a blank placeholder with a name.</summary>
    public sealed class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public int sortingOrder;
    }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public sealed class Canvas : Behaviour { }

    public sealed class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) => bools.TryGetValue(name, out bool v) && v;
    }

    public sealed class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    /// <summary>Nothing is heard: it keeps what would be playing, and logs one-shot effects.</summary>
    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop, playOnAwake;
        public bool isPlaying { get; private set; }
        void Awake() { if (playOnAwake) Play(); }
        public void Play() { isPlaying = clip != null; }
        public void Stop() { isPlaying = false; }
        public void PlayOneShot(AudioClip sound) { Debug.Log("sound: " + sound?.name); }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public abstract class CustomYieldInstruction
    {
        public abstract bool keepWaiting { get; }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting => !predicate();
    }

    public sealed class AsyncOperation : YieldInstruction
    {
        internal string scene;
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The switch happens at the end of the frame.</summary>
        public static void LoadScene(string sceneName) => Engine.RequestScene(sceneName);

        /// <summary>Progress stops at 0.9 until allowSceneActivation is set; then it is done and the scene switches.</summary>
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var op = new AsyncOperation { scene = sceneName };
            Engine.loads.Add(op);
            return op;
        }
    }
}
