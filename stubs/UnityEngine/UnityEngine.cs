// Stand-in for the Unity 4 engine (UnityEngine.dll, UnityEngine.UI), which no registry serves.
// It holds only what the game's scripts and the example call, and does the engine's own work
// plainly: the frame step (Engine.Frame), coroutines, box raycasts and triggers, level loading
// and Resources. No rendering: an orthographic camera whose screen point is the world point.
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
        /// <summary>
        /// Destroys whole objects only, and at once: a component fails the cast, whereas Unity can
        /// destroy a single component and does so at the end of the frame.
        /// </summary>
        public static void Destroy(Object obj) { var g = (GameObject)obj; g.destroyed = true; Engine.objects.Remove(g); }
        public static void DontDestroyOnLoad(Object obj) { (obj as GameObject ?? ((Component)obj).gameObject).kept = true; }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        internal bool active = true, kept, destroyed;
        internal readonly List<Component> components = new List<Component>();
        public GameObject(string name) { this.name = name; AddComponent<Transform>(); Engine.objects.Add(this); }
        public Transform transform { get { return GetComponent<Transform>(); } }
        public bool activeSelf { get { return active; } }
        public void SetActive(bool value) { active = value; }
        public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }
        public T AddComponent<T>() where T : Component, new() { var c = new T(); c.gameObject = this; components.Add(c); return c; }
        public static GameObject Find(string name) { return Engine.objects.FirstOrDefault(g => g.active && g.name == name); }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public Transform transform { get { return gameObject.transform; } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
        public bool CompareTag(string tag) { return gameObject.tag == tag; }
    }

    public class Behaviour : Component { public bool enabled = true; }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        public void StartCoroutine(IEnumerator routine) { Engine.StartCoroutine(this, routine); }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public Vector3(float x, float y) : this(x, y, 0) { }
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            t = Math.Max(0, Math.Min(1, t));
            return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
        }
        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            float distance = Distance(current, target);
            return distance <= maxDistanceDelta ? target : Lerp(current, target, maxDistanceDelta / distance);
        }
        public static float Distance(Vector3 a, Vector3 b)
        {
            return (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));
        }
        public override string ToString() { return string.Format("({0:0.0}, {1:0.0}, {2:0.0})", x, y, z); }
    }

    public static class Mathf { public static float Abs(float f) { return Math.Abs(f); } }

    public static class Time
    {
        /// <summary>
        /// A fixed 0.02 s every frame, where Unity measures each frame; so Scenes.Wait(1) is about
        /// 50 frames.
        /// </summary>
        public const float deltaTime = 0.02f;
        public static float time { get; internal set; }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int min, int max) { return random.Next(min, max); }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Application
    {
        public static string loadedLevelName { get; private set; }
        public static void LoadLevel(string name)
        {
            // Only renames and destroys every object not kept; Unity also builds the new scene's
            // own objects, which here the host must create.
            loadedLevelName = name;
            foreach (GameObject g in Engine.objects.Where(g => !g.kept).ToList()) Object.Destroy(g);
        }
    }

    public static class Resources
    {
        public static Object Load(string path, Type systemTypeInstance)
        {
            // Finds only sprites, from a png at that path in a Resources folder beside the
            // program; any other type gives null, while Unity loads any asset type.
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png");
            return systemTypeInstance.IsAssignableFrom(typeof(Sprite)) && File.Exists(file) ? new Sprite { name = Path.GetFileName(path) } : null;
        }
    }

    public class Sprite : Object { }

    public class AudioSource : Behaviour
    {
        public float volume = 1;
        public bool isPlaying;
        public int timesPlayed; // stand-in only: lets the host tell which sounds played
        /// <summary>
        /// Never stops on its own, unlike Unity, where isPlaying turns false at the clip's end;
        /// volume is not read.
        /// </summary>
        public void Play() { isPlaying = true; timesPlayed++; }
        public void Pause() { isPlaying = false; }
    }

    public class ParticleSystem : Component
    {
        public int timesPlayed; // stand-in only, as AudioSource.timesPlayed
        public void Play() { timesPlayed++; }
    }

    public class Collider : Behaviour
    {
        public Vector3 size = new Vector3(1, 1, 1);
        internal float Half(int axis)
        {
            Vector3 s = transform.localScale;
            return Math.Abs(axis == 0 ? size.x * s.x : axis == 1 ? size.y * s.y : size.z * s.z) / 2;
        }
        internal bool Overlaps(Collider other)
        {
            Vector3 a = transform.position, b = other.transform.position;
            return Math.Abs(a.x - b.x) < Half(0) + other.Half(0) && Math.Abs(a.y - b.y) < Half(1) + other.Half(1)
                && Math.Abs(a.z - b.z) <= Half(2) + other.Half(2);
        }
    }

    public class BoxCollider : Collider { }

    public class Rigidbody : Component { }

    public struct Ray { public Vector3 origin; }

    public struct RaycastHit { public Collider collider; }

    public static class Physics
    {
        // Rays go along +z from the camera: the nearest box that holds the ray's x and y is hit.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
        {
            hitInfo = new RaycastHit();
            foreach (Collider c in Engine.Colliders())
            {
                Vector3 p = c.transform.position;
                float d = p.z - c.Half(2) - ray.origin.z;
                if (Math.Abs(ray.origin.x - p.x) <= c.Half(0) && Math.Abs(ray.origin.y - p.y) <= c.Half(1) && d >= 0 && d < distance)
                {
                    distance = d;
                    hitInfo.collider = c;
                }
            }
            return hitInfo.collider != null;
        }
    }

    public class Camera : Behaviour
    {
        public static Camera main
        {
            get { return Engine.objects.Where(g => g.active && g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
        }
        public Ray ScreenPointToRay(Vector3 position) { return new Ray { origin = new Vector3(position.x, position.y, transform.position.z) }; }
        public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        // Set by the host: where the mouse is, whether its button is held, a key pressed this frame.
        public static Vector3 mousePosition;
        public static bool mouseHeld;
        public static KeyCode? keyPressed;
        static bool held, wasHeld;
        internal static void NextFrame() { wasHeld = held; held = mouseHeld; }
        public static bool GetKeyDown(KeyCode key) { return keyPressed == key; }
        /// <summary>
        /// The button number is ignored: every button reports the one held state.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return held && !wasHeld; }
        public static bool GetMouseButton(int button) { return held; }
        public static bool GetMouseButtonUp(int button) { return !held && wasHeld; }
    }

    public class Canvas : Behaviour { }

    /// <summary>The host's side: the objects of the loaded level and those kept, and the frame step.</summary>
    public static class Engine
    {
        public static readonly List<GameObject> objects = new List<GameObject>();
        class Routine { public MonoBehaviour owner; public IEnumerator body; public float until; }
        static readonly List<Routine> routines = new List<Routine>();
        static HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>>();

        /// <summary>One frame: Awake, Start, triggers, Update, coroutines, as Unity orders them.</summary>
        public static void Frame()
        {
            Input.NextFrame();
            // Awake runs at the next Frame, not as the component is added, as in Unity.
            foreach (MonoBehaviour s in Scripts()) if (Alive(s) && !s.awoken) { s.awoken = true; Send(s, "Awake"); }
            foreach (MonoBehaviour s in Scripts()) if (Alive(s) && s.enabled && !s.started) { s.started = true; Send(s, "Start"); }
            Triggers();
            Routine[] due = routines.ToArray();
            foreach (MonoBehaviour s in Scripts()) if (Alive(s) && s.enabled && s.started) Send(s, "Update");
            foreach (Routine r in due)
                if (!Alive(r.owner) || (Time.time >= r.until && !Step(r))) routines.Remove(r);
            Time.time += Time.deltaTime;
            Input.keyPressed = null;
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            var r = new Routine { owner = owner, body = body };
            if (Step(r)) routines.Add(r);
        }

        static bool Step(Routine r)
        {
            if (!r.body.MoveNext()) return false;
            var wait = r.body.Current as WaitForSeconds;
            r.until = wait == null ? 0 : Time.time + wait.seconds;
            return true;
        }

        internal static List<Collider> Colliders()
        {
            return objects.Where(g => g.active).Select(g => g.GetComponent<Collider>()).Where(c => c != null && c.enabled).ToList();
        }

        // As in Unity, a pair of boxes only triggers where one of the two has a Rigidbody.
        static void Triggers()
        {
            List<Collider> boxes = Colliders();
            var now = new HashSet<Tuple<Collider, Collider>>();
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count; j++)
                    if ((boxes[i].GetComponent<Rigidbody>() != null || boxes[j].GetComponent<Rigidbody>() != null) && boxes[i].Overlaps(boxes[j]))
                        now.Add(Tuple.Create(boxes[i], boxes[j]));
            foreach (var pair in now.Except(touching).ToList()) SendPair(pair, "OnTriggerEnter");
            foreach (var pair in touching.Except(now).ToList()) SendPair(pair, "OnTriggerExit");
            touching = now;
        }

        static void SendPair(Tuple<Collider, Collider> pair, string message)
        {
            SendTo(pair.Item1, message, pair.Item2);
            SendTo(pair.Item2, message, pair.Item1);
        }

        static void SendTo(Collider c, string message, Collider other)
        {
            foreach (MonoBehaviour s in c.gameObject.components.OfType<MonoBehaviour>().ToList()) if (Alive(s)) Send(s, message, other);
        }

        static List<MonoBehaviour> Scripts()
        {
            return objects.Where(g => g.active).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
        }

        static bool Alive(MonoBehaviour s) { return !s.gameObject.destroyed && s.gameObject.active; }

        // Unity calls these messages by name, whatever their access.
        static void Send(MonoBehaviour s, string message, params object[] args)
        {
            MethodInfo m = s.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null) return;
            // Rethrows a script's exception out of Frame, where Unity logs it and goes on with the
            // other scripts.
            try { m.Invoke(s, m.GetParameters().Length == 0 ? null : args); }
            catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour { public Sprite sprite; }
}
