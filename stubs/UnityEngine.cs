// Stands in for Unity's engine (UnityEngine), which no registry serves: only the members this game's scripts
// call, and the few that a host (the example and the tests) needs to build a scene, run frames, feed input and
// read what happened. One flat scene, plain box physics, no rendering and no sound: what would be seen or
// heard is written to Engine.Log as a line.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    }

    public struct Quaternion { }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }

    public struct RaycastHit { public Transform transform; }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public static class SleepTimeout { public const int NeverSleep = -1; }

    public static class Screen { public static int sleepTimeout; }

    public static class Caching { public static bool ready = true; }

    public static class Mathf { public static float Round(float f) => (float)Math.Round(f); }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Time
    {
        public static float time, deltaTime, timeScale = 1;
        public const float fixedDeltaTime = 0.02f;
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
        public static int GetInt(string key) => prefs.TryGetValue(key, out var v) && v is int i ? i : 0;
        public static string GetString(string key) => prefs.TryGetValue(key, out var v) && v is string s ? s : "";
        public static void SetInt(string key, int value) => prefs[key] = value;
        /// <summary>
        /// Values live only in memory for the process, unlike Unity, which keeps PlayerPrefs on
        /// disk between sessions.
        /// </summary>
        public static void SetString(string key, string value) => prefs[key] = value;
        public static void DeleteAll() => prefs.Clear();
    }

    public static class Input
    {
        public static Vector3 acceleration, mousePosition;
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static bool tapped;
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out var v) ? v : 0;
        public static bool GetMouseButtonDown(int button) => button == 0 && tapped;
        /// <summary>Host: a touch at this screen point, seen by the next frame only.</summary>
        public static void Tap(float x, float y) { mousePosition = new Vector3(x, y, 0); tapped = true; }
    }

    public static class Application
    {
        public static string loadedLevelName = "";
        public static void LoadLevel(string name)
        {
            if (!Engine.scenes.ContainsKey(name)) { Engine.Write("level " + name + " is not in the build"); return; }
            Engine.Write("LoadLevel " + name);
            Engine.pendingLevel = name;
        }
        public static void OpenURL(string url) => Engine.Write("OpenURL " + url);
        public static void Quit() => Engine.Write("Quit");
    }

    public class Object
    {
        public string name;
        internal bool destroyed;
        public static implicit operator bool(Object o) => o != null && !o.destroyed;

        /// <summary>A copy named "NAME(Clone)" in the scene at that place, its components' fields copied.</summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            // Only the object's own components are copied, shallowly, with no child objects and no
            // Awake call. Unity's Instantiate copies the whole hierarchy.
            var copy = new GameObject(original.name + "(Clone)") { tag = original.tag, self = original.self };
            foreach (var c in original.components.Skip(1))
            {
                var k = (Component)c.MemberwiseClone();
                k.gameObject = copy;
                if (k is MonoBehaviour b) b.started = false;
                copy.components.Add(k);
            }
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Engine.Write("Instantiate " + copy.name);
            return copy;
        }

        /// <summary>
        /// Destroying a component here only flags it: its object keeps it and its scripts keep
        /// running. Unity removes the component.
        /// </summary>
        public static void Destroy(Object obj, float t = 0) => Engine.destroys.Add((obj, Time.time + t));
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        internal readonly List<Component> components = new List<Component>();
        internal bool self = true;

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;
        public bool activeSelf => self;
        public bool active { get => self; set => self = value; }
        public void SetActive(bool value) => self = value;
        public AudioSource audio => GetComponent<AudioSource>();
        public Rigidbody rigidbody => GetComponent<Rigidbody>();
        public Renderer renderer => GetComponent<Renderer>();
        public Animation animation => GetComponent<Animation>();

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            // The options are ignored, so nothing is reported when no script has the method,
            // unlike Unity with RequireReceiver.
            foreach (var b in components.OfType<MonoBehaviour>().ToList()) Engine.Call(b, methodName, value);
        }

        /// <summary>An active scene object by name; "a/b/c" follows the parent chain.</summary>
        public static GameObject Find(string name)
        {
            var path = name.Split('/');
            // Only the object's own active flag counts, here and in the frame loop. In Unity a
            // child of an inactive parent is inactive too and is not found.
            return Engine.objects.FirstOrDefault(o => o.self && On(o.transform, path, path.Length - 1));
        }

        static bool On(Transform t, string[] path, int i) =>
            t != null && t.gameObject.name == path[i] && (i == 0 || On(t.parent, path, i - 1));
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public AudioSource audio => gameObject.audio;
        public Rigidbody rigidbody => gameObject.rigidbody;
        public Renderer renderer => gameObject.renderer;
        public Animation animation => gameObject.animation;
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation;
        public Transform parent;
    }

    public class MonoBehaviour : Component
    {
        internal bool started;
        public bool enabled = true;
        public void StartCoroutine(IEnumerator routine) => Engine.StartRoutine(this, routine);
        public void StartCoroutine(string methodName) => Engine.Call(this, methodName);
        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            Engine.timers.Add(new Engine.Timer { owner = this, method = methodName, next = Time.time + time, rate = repeatRate });
        public static void print(object message) => Engine.Write("print " + message);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class AudioClip : Object { }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool isPlaying;
        public void Play() { isPlaying = true; Engine.Write(gameObject.name + " plays " + clip?.name); }
        public void Stop() { isPlaying = false; Engine.Write(gameObject.name + " stops " + clip?.name); }
        public void PlayOneShot(AudioClip clip) => Engine.Write(gameObject.name + " plays once " + clip?.name);
    }

    public class Animation : Component
    {
        public void Play() => Engine.Write(gameObject.name + " animates");
        public void Play(string animation) => Engine.Write(gameObject.name + " animates " + animation);
    }

    public class Material : Object
    {
        readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
        public void SetTextureOffset(string name, Vector2 value) => offsets[name] = value;
        public Vector2 GetTextureOffset(string name) => offsets.TryGetValue(name, out var v) ? v : default;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material = new Material();
    }

    /// <summary>
    /// There is no mass, gravity or drag: Step moves a body only by its velocity, while Unity's
    /// Rigidbody falls under gravity by default.
    /// </summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public void AddForce(Vector3 force) => velocity += force * Time.fixedDeltaTime;
    }

    public class Collider : Component
    {
        public bool isTrigger;
        public Vector3 size = new Vector3(1, 1, 1);
    }

    public class BoxCollider : Collider { }

    public class Camera : Component
    {
        public static Camera main =>
            Engine.objects.Where(o => o.self && o.tag == "MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);
        /// <summary>Orthographic: the ray starts at the screen point's x, y and looks along +z.</summary>
        public Ray ScreenPointToRay(Vector3 position) =>
            new Ray(new Vector3(position.x, position.y, transform.position.z), new Vector3(0, 0, 1));
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = default;
            var p = ray.origin;
            // The ray's direction is ignored. The hit is the nearest collider along +z whose box
            // spans the origin's x and y.
            var hit = Engine.Colliders()
                .Where(c => Math.Abs(p.x - c.transform.position.x) <= c.size.x / 2 && Math.Abs(p.y - c.transform.position.y) <= c.size.y / 2
                    && c.transform.position.z + c.size.z / 2 >= p.z)
                .OrderBy(c => c.transform.position.z).FirstOrDefault();
            if (hit == null) return false;
            hitInfo.transform = hit.transform;
            return true;
        }
    }

    public class AssetBundle : Object
    {
        public readonly byte[] bytes;
        public AssetBundle(byte[] bytes) { this.bytes = bytes; }
        /// <summary>The bundle's objects: the stand-in has none to unpack.</summary>
        public Object[] LoadAll() => new Object[0];
    }

    /// <summary>Reads a file:// URL a chunk a frame while a coroutine waits on it.</summary>
    public class WWW : IDisposable
    {
        readonly string url;
        FileStream file;
        readonly MemoryStream data = new MemoryStream();
        public string error;
        public bool isDone;
        public float progress;
        public AssetBundle assetBundle;

        WWW(string url) { this.url = url; }

        public static WWW LoadFromCacheOrDownload(string url, int version) => new WWW(url);

        internal bool Read()
        {
            try
            {
                file ??= File.OpenRead(url.StartsWith("file://") ? url.Substring(7) : throw new IOException("not a file:// URL: " + url));
                var chunk = new byte[1024];
                data.Write(chunk, 0, file.Read(chunk, 0, chunk.Length));
                progress = file.Length == 0 ? 1 : (float)data.Length / file.Length;
                if (data.Length == file.Length) { isDone = true; assetBundle = new AssetBundle(data.ToArray()); }
            }
            catch (Exception e) { error = e.Message; isDone = true; }
            return false;
        }

        public void Dispose() => file?.Dispose();
    }

    /// <summary>
    /// The host's side: scenes registered by name, the frame loop in Unity's order, coroutines, timers and the log.
    /// </summary>
    public static class Engine
    {
        internal class Timer { public MonoBehaviour owner; public string method; public float next, rate; }
        class Routine { public MonoBehaviour owner; public IEnumerator it; public object wait; public float until; public int frame; }

        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Timer> timers = new List<Timer>();
        internal static readonly List<(Object obj, float at)> destroys = new List<(Object, float)>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();
        internal static string pendingLevel;
        static int frame;
        static float fixedTime;
        static HashSet<string> lastFrame = new HashSet<string>(), thisFrame = new HashSet<string>();

        public static readonly List<string> Log = new List<string>();
        /// <summary>Host: also print the log on the console, less the lines that repeat frame after frame.</summary>
        public static bool Echo;

        public static void Register(string scene, Action build) => scenes[scene] = build;

        /// <summary>Host: an object kept out of the scene, to hand to scripts as a prefab.</summary>
        public static GameObject Prefab(string name)
        {
            var prefab = new GameObject(name);
            objects.Remove(prefab);
            return prefab;
        }

        /// <summary>Host: the scene's objects go and the registered builder builds the named one.</summary>
        public static void Build(string scene)
        {
            Clear();
            Application.loadedLevelName = scene;
            scenes[scene]();
        }

        static void Clear()
        {
            foreach (var o in objects) o.destroyed = true;
            objects.Clear(); routines.Clear(); timers.Clear(); destroys.Clear(); contacts.Clear();
        }

        /// <summary>Host: a fresh engine, with no scenes, saved values, log, time or input.</summary>
        public static void Reset()
        {
            Clear(); scenes.Clear(); Log.Clear(); PlayerPrefs.DeleteAll(); Input.axes.Clear();
            Time.time = fixedTime = 0; Time.timeScale = 1; Input.acceleration = default; Input.tapped = false;
            Screen.sleepTimeout = 0; pendingLevel = null; Application.loadedLevelName = "";
        }

        /// <summary>Host: frames for this many seconds.</summary>
        public static void Run(float seconds)
        {
            for (float t = 0; t < seconds - 0.001f; t += 0.02f) Frame();
        }

        /// <summary>Host: one frame of 0.02 seconds, in Unity's order.</summary>
        public static void Frame()
        {
            frame++;
            (lastFrame, thisFrame) = (thisFrame, lastFrame);
            thisFrame.Clear();
            Time.deltaTime = 0.02f * Time.timeScale;
            Time.time += Time.deltaTime;
            // The loop only ever calls Start, FixedUpdate and Update; it never calls Awake or
            // OnEnable, as Unity does.
            foreach (var b in Scripts().Where(b => !b.started && Live(b))) { b.started = true; Call(b, "Start"); }
            for (fixedTime += Time.deltaTime; fixedTime >= Time.fixedDeltaTime; fixedTime -= Time.fixedDeltaTime)
            {
                foreach (var b in Scripts().Where(b => b.started && b.enabled)) Call(b, "FixedUpdate");
                Step();
            }
            foreach (var b in Scripts().Where(b => b.started && b.enabled)) Call(b, "Update");
            foreach (var r in routines.ToList())
                if (!Live(r.owner)) routines.Remove(r);
                else if (r.wait is WaitForSeconds ? Time.time >= r.until : r.wait is WWW w ? w.isDone || w.Read() : frame > r.frame) Resume(r);
            foreach (var t in timers.ToList())
                for (; Live(t.owner) && Time.time >= t.next; t.next += t.rate) Call(t.owner, t.method);
            foreach (var d in destroys.Where(d => d.at <= Time.time).ToList())
            {
                destroys.Remove(d);
                d.obj.destroyed = true;
                objects.Remove(d.obj as GameObject);
            }
            Input.tapped = false;
            if (pendingLevel == null) return;
            var level = pendingLevel;
            pendingLevel = null;
            Build(level);
        }

        internal static void Write(string line)
        {
            Log.Add(line);
            if (Echo && !lastFrame.Contains(line)) Console.WriteLine($"{Time.time,6:0.00}  {line}");
            thisFrame.Add(line);
        }

        static List<MonoBehaviour> Scripts() =>
            objects.Where(o => o.self).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

        internal static List<Collider> Colliders() =>
            objects.Where(o => o.self).SelectMany(o => o.components.OfType<Collider>()).ToList();

        static bool Live(MonoBehaviour b) => b.gameObject.self && !b.gameObject.destroyed;

        /// <summary>Calls a script's method by name, as a message; one that returns IEnumerator runs as a coroutine.</summary>
        internal static void Call(MonoBehaviour b, string method, params object[] args)
        {
            if (!Live(b)) return;
            var key = (b.GetType(), method, args.Length);
            if (!methods.TryGetValue(key, out var m))
                methods[key] = m = b.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length);
            try { if (m?.Invoke(b, args) is IEnumerator it) StartRoutine(b, it); }
            catch (TargetInvocationException e) { Error(b, e.InnerException); }
        }

        internal static void StartRoutine(MonoBehaviour owner, IEnumerator it)
        {
            if (Live(owner)) Resume(new Routine { owner = owner, it = it });
        }

        static void Resume(Routine r)
        {
            routines.Remove(r);
            try { if (!r.it.MoveNext()) return; }
            catch (Exception e) { Error(r.owner, e); return; }
            r.wait = r.it.Current;
            r.frame = frame;
            r.until = Time.time + (r.wait is WaitForSeconds w ? w.seconds : 0);
            routines.Add(r);
        }

        static void Error(MonoBehaviour b, Exception e) => Write($"{e.GetType().Name} in {b.GetType().Name}: {e.Message}");

        /// <summary>The physics step: velocities move bodies, and a new overlap with a trigger sends OnTriggerEnter both ways.</summary>
        static void Step()
        {
            foreach (var body in objects.Where(o => o.self).Select(o => o.rigidbody).Where(r => r != null))
                body.transform.position += body.velocity * Time.fixedDeltaTime;
            var cs = Colliders();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < cs.Count; i++)
                for (int j = i + 1; j < cs.Count; j++)
                {
                    Collider a = cs[i], b = cs[j];
                    Vector3 p = a.transform.position, q = b.transform.position;
                    // Boxes are axis-aligned and sized by the collider alone. Rotation and scale
                    // are ignored, unlike in Unity.
                    if (Math.Abs(p.x - q.x) * 2 >= a.size.x + b.size.x || Math.Abs(p.y - q.y) * 2 >= a.size.y + b.size.y
                        || Math.Abs(p.z - q.z) * 2 >= a.size.z + b.size.z) continue;
                    now.Add((a, b));
                    // Trigger messages need no Rigidbody here, while Unity needs one on either
                    // side. Only OnTriggerEnter is sent, never Exit, Stay or collision messages,
                    // and solid colliders do not block each other.
                    if (contacts.Contains((a, b)) || !(a.isTrigger || b.isTrigger)) continue;
                    a.gameObject.SendMessage("OnTriggerEnter", b, SendMessageOptions.DontRequireReceiver);
                    b.gameObject.SendMessage("OnTriggerEnter", a, SendMessageOptions.DontRequireReceiver);
                }
            contacts = now;
        }
    }
}
