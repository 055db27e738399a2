// Stand-ins for the Unity engine types the game's scripts call: maths, input, a 2D raycast over box
// colliders, Resources from Assets/Resources, PlayerPrefs in a file, sound and URLs as printed lines.
// Not Unity itself: nothing is rendered or played.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero { get { return new Vector2(0, 0); } }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }
        public static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
    }

    public struct Quaternion
    {
        public Vector3 eulerAngles;
        public static Quaternion identity { get { return new Quaternion(); } }
        /// <summary>
        /// Euler here only stores the angles, and identity is the default struct. Unity's
        /// Quaternion is an x, y, z, w rotation built from the angles.
        /// </summary>
        public static Quaternion Euler(Vector3 euler) { return new Quaternion { eulerAngles = euler }; }
    }

    public static class Mathf
    {
        public static int Max(int a, int b) { return Math.Max(a, b); }
        public static int Min(int a, int b) { return Math.Min(a, b); }
        public static float Sqrt(float f) { return (float)Math.Sqrt(f); }
    }

    public static class Random
    {
        static System.Random random = new System.Random();
        public static void InitState(int seed) { random = new System.Random(seed); }
        /// <summary>The upper bound is excluded.</summary>
        public static int Range(int min, int max) { return random.Next(min, max); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class Application
    {
        /// <summary>The app's identifier, as the player settings give it.</summary>
        public static string identifier { get; set; }
        public static void OpenURL(string url) { Console.WriteLine("open " + url); }
        /// <summary>
        /// Here Quit prints "quit" and sets Host.quitting, which stops Game.Main's loop and wait's
        /// frames. Unity's player closes the application.
        /// </summary>
        public static void Quit() { Console.WriteLine("quit"); Host.quitting = true; }
    }

    public enum KeyCode { Escape }
    public enum TouchPhase { Began }
    public struct Touch { public TouchPhase phase; }

    /// <summary>State the host sets for one frame. A began touch counts as a press of mouse button 0, as on a phone.</summary>
    public static class Input
    {
        public static Touch[] touches = new Touch[0];
        public static Vector3 mousePosition;
        public static KeyCode? keyDown;
        public static int touchCount { get { return touches.Length; } }
        public static Touch GetTouch(int index) { return touches[index]; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && touchCount > 0 && touches[0].phase == TouchPhase.Began; }
        public static bool GetKeyDown(KeyCode key) { return keyDown == key; }
    }

    public class Camera : Behaviour
    {
        public static Camera main
        {
            // Returns the first active object tagged MainCamera, even if its Camera is disabled or
            // missing. Unity returns the first enabled Camera with that tag.
            get { GameObject g = Host.objects.FirstOrDefault(o => o.tag == "MainCamera" && o.activeInHierarchy); return g == null ? null : g.GetComponent<Camera>(); }
        }
        /// <summary>Screen and world are one to one.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
    }

    public static class Physics2D
    {
        /// <summary>Hits the first active box, its size times the object's world scale, that holds the point.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            // The direction is never read: the box under the origin point is hit, first in
            // creation order. Unity casts a ray along the direction instead.
            foreach (GameObject g in Host.objects.Where(o => o.activeInHierarchy))
            {
                BoxCollider2D box = g.GetComponent<BoxCollider2D>();
                if (box == null) continue;
                Vector3 p = g.transform.position, s = g.transform.lossyScale;
                if (Math.Abs(origin.x - p.x) <= box.size.x * Math.Abs(s.x) / 2 && Math.Abs(origin.y - p.y) <= box.size.y * Math.Abs(s.y) / 2)
                    return new RaycastHit2D { collider = box };
            }
            return new RaycastHit2D();
        }
    }

    public class TextAsset : Object
    {
        public byte[] bytes { get; internal set; }
    }

    public class Sprite : Object { }

    public class AudioClip : Object { }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public int sortingOrder;
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public void PlayOneShot(AudioClip clip)
        {
            Console.WriteLine("sound " + (clip == null ? "(none)" : clip.name) + " volume " + AudioListener.volume);
        }
    }

    /// <summary>Files under Assets/Resources of the working folder: .txt, .png and .wav.</summary>
    public static class Resources
    {
        static readonly Dictionary<string, Type> kinds = new Dictionary<string, Type> { { ".txt", typeof(TextAsset) }, { ".png", typeof(Sprite) }, { ".wav", typeof(AudioClip) } };

        public static Object Load(string path) { return Load<Object>(path); }

        public static T Load<T>(string path) where T : Object
        {
            foreach (var kind in kinds.Where(k => typeof(T).IsAssignableFrom(k.Value)))
            {
                string file = Path.Combine("Assets", "Resources", path + kind.Key);
                if (!File.Exists(file)) continue;
                Object asset = (Object)Activator.CreateInstance(kind.Value);
                asset.name = Path.GetFileNameWithoutExtension(file);
                TextAsset text = asset as TextAsset;
                if (text != null) text.bytes = File.ReadAllBytes(file);
                return (T)asset;
            }
            return null;
        }
    }

    /// <summary>Kept in PlayerPrefs.txt of the working folder, one key=value a line, so they last across runs.</summary>
    public static class PlayerPrefs
    {
        const string FileName = "PlayerPrefs.txt";

        static Dictionary<string, string> Read()
        {
            return File.Exists(FileName) ? File.ReadAllLines(FileName).Select(l => l.Split('=')).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
        }

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue)
        {
            string value;
            return Read().TryGetValue(key, out value) ? int.Parse(value) : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            var prefs = Read();
            prefs[key] = value.ToString();
            File.WriteAllLines(FileName, prefs.Select(p => p.Key + "=" + p.Value));
        }
    }

    /// <summary>Draws nothing: there is no editor view.</summary>
    public static class Gizmos
    {
        public static void DrawWireCube(Vector3 center, Vector3 size) { }
    }
}
