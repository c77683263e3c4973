// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI): plain objects, PlayerPrefs kept in a
// text file, and PlayerLoop, the host's call to play frames. Nothing is drawn; sounds are printed.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        // Clones a GameObject with copies of its components
        public static GameObject Instantiate(GameObject original, Transform parent = null)
        {
            var clone = new GameObject(original.name + "(Clone)");
            clone.transform.parent = parent;
            // Copies only this object's components, shallowly through MemberwiseClone, and no
            // children. Unity clones the whole hierarchy and runs Awake inside Instantiate, while
            // these clones wake on the next frame.
            foreach (var c in original.components.Skip(1))
            {
                var copy = (Component)c.MemberwiseClone();
                copy.gameObject = clone;
                if (copy is MonoBehaviour m) m.awoken = m.started = false;
                clone.components.Add(copy);
            }
            clone.isActive = original.isActive;
            return clone;
        }

        // Removes the object t seconds later
        public static void Destroy(Object obj, float t = 0)
        {
            ((GameObject)obj).dieAt = PlayerLoop.time + (int)(t * 1000);
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool isActive = true;
        internal int dieAt = int.MaxValue;

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            PlayerLoop.world.Add(this);
        }

        public Transform transform => (Transform)components[0];
        public bool activeSelf => isActive;
        public bool active { get => isActive; set => SetActive(value); }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public void SetActive(bool value)
        {
            bool was = isActive;
            isActive = value;
            // Only behaviours that already woke get OnEnable, and deactivating calls no OnDisable,
            // unlike Unity.
            if (value && !was)
                foreach (var m in components.OfType<MonoBehaviour>().Where(m => m.awoken).ToList()) PlayerLoop.Call(m, "OnEnable");
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        public Transform parent;
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;
        public void StartCoroutine(IEnumerator routine) => PlayerLoop.Resume(this, routine);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public struct Color32
    {
        public byte r, g, b, a;
        public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    // Kept in a plain text file in the working directory, one "key<TAB>value" a line
    public static class PlayerPrefs
    {
        const string file = "PlayerPrefs.txt";
        static Dictionary<string, string> prefs;
        static Dictionary<string, string> Prefs => prefs ??= File.Exists(file)
            ? File.ReadAllLines(file).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => p[1])
            : new Dictionary<string, string>();

        static void Set(string key, string value)
        {
            Prefs[key] = value;
            // Each Set rewrites the file at once, whereas Unity holds changes until
            // PlayerPrefs.Save or quit.
            File.WriteAllLines(file, prefs.Select(p => p.Key + "\t" + p.Value));
        }

        public static bool HasKey(string key) => Prefs.ContainsKey(key);
        public static int GetInt(string key) => int.TryParse(Prefs.GetValueOrDefault(key), out int v) ? v : 0;
        public static string GetString(string key) => Prefs.GetValueOrDefault(key, "");
        public static void SetInt(string key, int value) => Set(key, value.ToString());
        public static void SetString(string key, string value) => Set(key, value);
        public static void DeleteAll() { prefs = new Dictionary<string, string>(); File.Delete(file); }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Random
    {
        static readonly System.Random rng = new System.Random();
        public static int Range(int min, int max) => rng.Next(min, max);
    }

    public class Animator : Component
    {
        public void SetBool(string name, bool value) { } // no animation is played here
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        // A source on an inactive object is silent, as in Unity
        public void Play() { if (gameObject.activeSelf) Debug.Log("playing " + clip.name); }
    }

    public class AudioClip : Object { }
    public class Sprite : Object { }

    public enum RuntimePlatform { Android, IPhonePlayer, OSXPlayer }

    public static class Application
    {
        /// <summary>
        /// Fixed to Android, unlike Unity, which reports the platform actually running.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static void OpenURL(string url) => Debug.Log("opening " + url);
    }

    // The engine's player loop, for the host only
    public static class PlayerLoop
    {
        const int step = 20; // ms a frame
        public static readonly List<GameObject> world = new List<GameObject>();
        internal static int time;
        static readonly List<(MonoBehaviour owner, IEnumerator routine, int at)> routines = new();

        // Empties the world, for loading a scene anew
        public static void Clear() { world.Clear(); routines.Clear(); }

        // Plays frames until the given seconds have passed, at least one
        public static void Play(float seconds)
        {
            int end = time + (int)(seconds * 1000);
            do Frame(); while (time < end);
        }

        static void Frame()
        {
            time += step;
            // Only an object's own flag counts: Transform.parent is ignored, so children of an
            // inactive object still run, unlike Unity.
            var behaviours = world.Where(g => g.isActive).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
            foreach (var m in behaviours.Where(m => !m.awoken)) { m.awoken = true; Call(m, "Awake"); Call(m, "OnEnable"); }
            foreach (var m in behaviours.Where(m => !m.started)) { m.started = true; Call(m, "Start"); }
            foreach (var m in behaviours.Where(m => m.gameObject.isActive)) Call(m, "Update");
            foreach (var r in routines.Where(r => r.at <= time).ToList())
            {
                routines.Remove(r);
                // A coroutine keeps running while its object is inactive and stops only when the
                // object leaves the world. Unity stops coroutines when the object is deactivated.
                if (world.Contains(r.owner.gameObject)) Resume(r.owner, r.routine);
            }
            world.RemoveAll(g => g.dieAt <= time);
        }

        // Runs a coroutine to its next yield: WaitForSeconds, else the next frame
        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
                routines.Add((owner, routine, time + Math.Max(1, routine.Current is WaitForSeconds w ? (int)(w.seconds * 1000) : 0)));
        }

        internal static void Call(MonoBehaviour m, string method)
        {
            m.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(m, null);
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
        public Color32 color = new Color32(255, 255, 255, 255);
    }

    public class Image : Component
    {
        public Sprite sprite;
        public Color32 color = new Color32(255, 255, 255, 255);
    }

    public class Button : Component
    {
        public bool interactable = true;
    }
}
