// Stand-in for the Unity engine (UnityEngine, UnityEngine.SceneManagement): the host program that
// runs the game's scripts is not rebuilt. Only the members the scripts call are here, with the
// engine behaviour those calls rely on; Engine is what the start (host/) drives: scenes, prefabs,
// frames and input.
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
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public override string ToString() => $"({x:0.##}, {y:0.##})";
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);
        public static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * t;
        public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public static Quaternion identity => new Quaternion { w = 1 };
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
        public bool Contains(Vector2 p) => p.x >= x && p.x <= x + width && p.y >= y && p.y <= y + height;
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white => new Color(1, 1, 1, 1);
        public override string ToString() => $"RGBA({r:0.###}, {g:0.###}, {b:0.###}, {a:0.###})";
    }

    public struct Color32
    {
        public byte r, g, b, a;
        public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static implicit operator Color(Color32 c) => new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
    }

    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public static class Time
    {
        public static float time;
        public static float deltaTime = 0.02f;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Random
    {
        public static System.Random rng = new System.Random();
        // The max is excluded, as in Unity's int overload.
        public static int Range(int min, int max) => max <= min ? min : rng.Next(min, max);
    }

    public static class Screen
    {
        public static int width = 1080;
        public static int height = 1920;
    }

    public class Object
    {
        string _name;
        internal bool destroyed;
        public virtual string name { get => _name; set => _name = value; }

        // Like Unity, a destroyed object compares equal to null and is false in a condition.
        static bool Dead(Object o) => (object)o == null || o.destroyed;
        public static bool operator ==(Object a, Object b) => Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !Dead(o);
        public override bool Equals(object o) => o is Object u ? this == u : o == null && destroyed;
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name + " (" + GetType().FullName + ")";

        internal Object ShallowCopy() => (Object)MemberwiseClone();

        public static void Destroy(Object obj)
        {
            if (obj) Engine.destroyQueue.Add(obj);
        }

        public static T Instantiate<T>(T original) where T : Object => Instantiate(original, null, false, null);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => Instantiate(original, parent, false, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => Instantiate(original, null, true, position);

        static T Instantiate<T>(T original, Transform parent, bool worldPos, Vector3? position) where T : Object
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            var src = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            var clone = Engine.Clone(src, map);
            clone.name = src.name + "(Clone)";
            if (parent != null) clone.transform.SetParent(parent, false);
            if (position.HasValue) clone.transform.position = position.Value;
            Engine.AwakeTree(clone);
            return (T)map[original];
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        internal bool prefab;
        bool active = true;
        internal readonly List<Component> components = new List<Component>();
        public Transform transform { get; }

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            transform = new RectTransform();
            transform.gameObject = this;
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        internal bool inScene => !transform.root.gameObject.prefab;

        internal void SetActiveQuiet(bool value) => active = value;

        public void SetActive(bool value)
        {
            active = value;
            if (value) Engine.AwakeTree(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type)) return transform;
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            Engine.FillSerializedFields(c);
            if (activeInHierarchy) Engine.AwakeTree(this);
            return c;
        }

        public T GetComponent<T>() => (T)(object)components.FirstOrDefault(c => c is T && c);
        public T[] GetComponents<T>() => components.Where(c => c).OfType<T>().ToArray();
        public T GetComponentInChildren<T>() => transform.GetComponentInChildren<T>();
        public T GetComponentInParent<T>() => transform.GetComponentInParent<T>();
        public T[] GetComponentsInChildren<T>() => transform.GetComponentsInChildren<T>();

        /// <summary>Active scene objects, any depth; "a/b/c" descends through active children.</summary>
        public static GameObject Find(string name) => Engine.FindAll(name).FirstOrDefault();
    }

    public class Component : Object
    {
        internal GameObject _go;
        public GameObject gameObject { get => _go; internal set => _go = value; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();
        public T[] GetComponentsInChildren<T>()
        {
            var list = new List<T>();
            void Walk(Transform t)
            {
                if (!t.gameObject.activeInHierarchy) return;
                list.AddRange(t.gameObject.components.Where(c => c).OfType<T>());
                foreach (var ch in t.children) Walk(ch);
            }
            Walk(transform);
            return list.ToArray();
        }
        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.parent)
            {
                var c = t.GetComponent<T>();
                if (c != null) return c;
            }
            return default;
        }
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform _parent;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Quaternion rotation = Quaternion.identity;

        public Transform parent { get => _parent; set => SetParent(value); }
        public Transform root => _parent == null ? this : _parent.root;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

        public Vector3 lossyScale => _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale);
        public Vector3 position
        {
            get => _parent == null ? localPosition : _parent.position + Vector3.Scale(_parent.lossyScale, localPosition);
            set
            {
                if (_parent == null) { localPosition = value; return; }
                var s = _parent.lossyScale; var d = value - _parent.position;
                localPosition = new Vector3(s.x == 0 ? 0 : d.x / s.x, s.y == 0 ? 0 : d.y / s.y, s.z == 0 ? 0 : d.z / s.z);
            }
        }

        public void SetParent(Transform p) => SetParent(p, true);
        public void SetParent(Transform p, bool worldPositionStays)
        {
            var world = position;
            _parent?.children.Remove(this);
            _parent = p;
            p?.children.Add(this);
            if (worldPositionStays) position = world;
            if (gameObject.activeInHierarchy) Engine.AwakeTree(gameObject);
        }

        /// <summary>Children, inactive ones too; each part of a path tries every child of that name.</summary>
        public Transform Find(string path) => Find(path.Split('/'), 0);
        Transform Find(string[] parts, int i)
        {
            foreach (var c in children)
                if (c && c.name == parts[i])
                {
                    var r = i == parts.Length - 1 ? c : c.Find(parts, i + 1);
                    if (r != null) return r;
                }
            return null;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
        public Vector2 anchoredPosition
        {
            get => new Vector2(localPosition.x, localPosition.y);
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }
        public Rect rect => new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y);
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public static void print(object message) => Debug.Log(message);

        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Time.time + time));

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var co = new Coroutine { owner = this, routine = routine };
            Engine.coroutines.Add(co);
            Engine.Resume(co);
            return co;
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal float resumeAt;
    }

    public class YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Sprite : Object { }
    public class Font : Object { }
    public class AudioClip : Object { }

    public class TextAsset : Object
    {
        public string text;
    }

    public class Animation : Behaviour { }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        public static Camera main => Engine.Live().Where(g => g.tag == "MainCamera" && g.activeInHierarchy)
            .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        /// <summary>Orthographic: the screen's height spans twice orthographicSize world units.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float unit = 2 * orthographicSize / Screen.height;
            var c = transform.position;
            return new Vector3(c.x + (p.x - Screen.width / 2f) * unit, c.y + (p.y - Screen.height / 2f) * unit, c.z);
        }
    }

    public class Canvas : Behaviour { }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1;
    }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying;
        public void Play() => isPlaying = true;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying;
        /// <summary>The last clip given to PlayOneShot (the stand-in plays no sound).</summary>
        public AudioClip lastOneShot;
        public void Play() => isPlaying = clip != null;
        public void PlayOneShot(AudioClip clip) => lastOneShot = clip;
    }

    public class Collider2D : Behaviour { }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        public Vector2 offset;
    }

    public static class Physics2D
    {
        /// <summary>The first active, enabled box whose world rectangle holds the point.</summary>
        public static Collider2D OverlapPoint(Vector2 point)
        {
            foreach (var g in Engine.Live().Where(g => g.activeInHierarchy && g.inScene))
                foreach (var b in g.components.OfType<BoxCollider2D>().Where(b => b && b.enabled))
                {
                    var s = b.transform.lossyScale;
                    var c = b.transform.position + Vector3.Scale(s, b.offset);
                    float hw = Math.Abs(b.size.x * s.x) / 2, hh = Math.Abs(b.size.y * s.y) / 2;
                    if (Math.Abs(point.x - c.x) <= hw && Math.Abs(point.y - c.y) <= hh) return b;
                }
            return null;
        }
    }

    public struct Touch
    {
        public Vector2 position;
    }

    public static class Input
    {
        internal static List<Touch> touches = new List<Touch>();
        internal static bool mouseUp;

        public static int touchCount => touches.Count;
        public static Touch GetTouch(int index) => touches[index];
        public static bool GetMouseButtonUp(int button) => button == 0 && mouseUp;

        /// <summary>Input for the next frame only (set by the start).</summary>
        public static void SetTouch(Vector2 position) => touches.Add(new Touch { position = position });
        public static void SetMouseButtonUp() => mouseUp = true;
    }

    public static class Resources
    {
        internal static Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        static Dictionary<string, Sprite> sprites = new Dictionary<string, Sprite>();

        public static Object Load(string path) => Load(path, typeof(Object));

        /// <summary>
        /// JsonData/x reads Resources/JsonData/x.json beside the program; a prefab path gives the
        /// prefab the start registered; a Sprite is a blank placeholder named after its path.
        /// </summary>
        public static Object Load(string path, Type type)
        {
            if (type == typeof(Sprite))
            {
                if (!sprites.TryGetValue(path, out var s)) sprites[path] = s = new Sprite { name = path };
                return s;
            }
            if (prefabs.TryGetValue(path, out var p)) return p;
            var file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
            if (File.Exists(file)) return new TextAsset { name = path, text = File.ReadAllText(file) };
            return null;
        }

        /// <summary>Keeps go outside the scene as the prefab at path (called by the start).</summary>
        public static void RegisterPrefab(string path, GameObject go)
        {
            go.prefab = true;
            prefabs[path] = go;
        }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, object> values = new Dictionary<string, object>();
        static string file;

        /// <summary>Names the save file and reads it (called by the start).</summary>
        public static void Open(string path)
        {
            file = path;
            values.Clear();
            if (file == null || !File.Exists(file)) return;
            foreach (var line in File.ReadAllLines(file))
            {
                var p = line.Split('\t');
                if (p.Length != 3) continue;
                var v = Uri.UnescapeDataString(p[2]);
                values[Uri.UnescapeDataString(p[1])] = p[0] == "i" ? int.Parse(v) : p[0] == "f" ? float.Parse(v, System.Globalization.CultureInfo.InvariantCulture) : (object)v;
            }
        }

        public static void Save()
        {
            if (file == null) return;
            File.WriteAllLines(file, values.Select(kv =>
                (kv.Value is int ? "i" : kv.Value is float ? "f" : "s") + "\t" + Uri.EscapeDataString(kv.Key) + "\t" +
                Uri.EscapeDataString(Convert.ToString(kv.Value, System.Globalization.CultureInfo.InvariantCulture))));
        }

        public static bool HasKey(string key) => values.ContainsKey(key);
        public static void DeleteKey(string key) => values.Remove(key);
        public static void SetInt(string key, int value) => values[key] = value;
        public static void SetFloat(string key, float value) => values[key] = value;
        public static void SetString(string key, string value) => values[key] = value;
        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) => values.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
        public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
    }

    /// <summary>
    /// The engine's player loop, driven by the start: objects, Awake/Start/Update, Invoke,
    /// coroutines, end-of-frame destroys and scene loads.
    /// </summary>
    public static class Engine
    {
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<(MonoBehaviour mb, string method, float at)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static string pendingScene;
        internal static bool loading;
        /// <summary>Exceptions the scripts threw; like Unity, the loop logs them and goes on.</summary>
        public static readonly List<Exception> errors = new List<Exception>();
        /// <summary>Runs tweens each frame (DOTween's update).</summary>
        public static Action tweenUpdate;
        public static Action tweenKillAll;

        public static IEnumerable<GameObject> Live() => objects.Where(g => g);

        public static void RegisterScene(string name, Action build) => scenes[name] = build;

        /// <summary>Ends every object and pending call: a program start from nothing.</summary>
        public static void Reset()
        {
            // Prefabs are assets, not scene objects: references kept to them stay usable.
            foreach (var g in objects.Where(g => g.inScene)) Kill(g);
            objects.Clear(); destroyQueue.Clear(); invokes.Clear(); coroutines.Clear(); errors.Clear();
            scenes.Clear(); Resources.prefabs.Clear();
            Input.touches.Clear(); Input.mouseUp = false;
            pendingScene = null; Time.time = 0;
            tweenKillAll?.Invoke();
        }

        /// <summary>Loads a registered scene now, as the program's first scene.</summary>
        public static void LoadFirstScene(string name)
        {
            pendingScene = name;
            LoadPending();
        }

        public static IEnumerable<GameObject> FindAll(string path)
        {
            var parts = path.Split('/');
            foreach (var g in Live().Where(g => g.inScene && g.activeInHierarchy && g.name == parts[0]).ToList())
                foreach (var r in Descend(g, parts, 1)) yield return r;
        }

        static IEnumerable<GameObject> Descend(GameObject g, string[] parts, int i)
        {
            if (i == parts.Length) { yield return g; yield break; }
            foreach (var c in g.transform.children.ToList())
                if (c && c.gameObject.activeSelf && c.name == parts[i])
                    foreach (var r in Descend(c.gameObject, parts, i + 1)) yield return r;
        }

        public static void Run(float seconds)
        {
            float end = Time.time + seconds;
            do Step(); while (Time.time < end - 1e-4f);
        }

        public static void Step()
        {
            Time.time += Time.deltaTime;
            foreach (var mb in Behaviours().Where(b => b.awoken && !b.started && b.enabled))
                if (mb && !mb.started && mb.gameObject.activeInHierarchy) { mb.started = true; Call(mb, "Start"); }
            foreach (var mb in Behaviours().Where(b => b.started))
                if (mb && mb.enabled && mb.gameObject.activeInHierarchy) Call(mb, "Update");
            foreach (var inv in invokes.Where(i => i.at <= Time.time + 1e-4f).OrderBy(i => i.at).ToList())
            {
                invokes.Remove(inv);
                if (inv.mb) Call(inv.mb, inv.method);
            }
            foreach (var co in coroutines.Where(c => c.resumeAt <= Time.time + 1e-4f).ToList()) Resume(co);
            tweenUpdate?.Invoke();
            EndOfFrame();
        }

        static List<MonoBehaviour> Behaviours() =>
            Live().Where(g => g.inScene).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

        static void EndOfFrame()
        {
            var queue = destroyQueue.ToList();
            destroyQueue.Clear();
            foreach (var o in queue)
            {
                if (o is GameObject g) { g.transform._parent?.children.Remove(g.transform); Kill(g); }
                else if (o is Component c && c) { c.gameObject.components.Remove(c); c.destroyed = true; }
            }
            objects.RemoveAll(g => g.destroyed);
            Input.touches.Clear();
            Input.mouseUp = false;
            LoadPending();
        }

        static void Kill(GameObject g)
        {
            foreach (var ch in g.transform.children) Kill(ch.gameObject);
            foreach (var c in g.components) c.destroyed = true;
            g.destroyed = true;
        }

        static void LoadPending()
        {
            if (pendingScene == null) return;
            var name = pendingScene;
            pendingScene = null;
            foreach (var g in objects.Where(g => g.inScene).ToList()) Kill(g);
            objects.RemoveAll(g => g.destroyed);
            invokes.Clear(); coroutines.Clear();
            tweenKillAll?.Invoke();
            if (!scenes.TryGetValue(name, out var build)) throw new ArgumentException("Scene '" + name + "' is not registered.");
            loading = true;
            try { build(); } finally { loading = false; }
            foreach (var g in objects.ToList()) if (g.transform.parent == null) AwakeTree(g);
        }

        internal static void AwakeTree(GameObject g)
        {
            if (loading || !g || !g.inScene || !g.activeInHierarchy) return;
            foreach (var mb in g.components.OfType<MonoBehaviour>().ToList())
                if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake"); }
            foreach (var ch in g.transform.children.ToList()) AwakeTree(ch.gameObject);
        }

        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal static void Call(MonoBehaviour mb, string name)
        {
            var key = (mb.GetType(), name);
            if (!methods.TryGetValue(key, out var m))
            {
                for (var t = mb.GetType(); m == null && t != null; t = t.BaseType)
                    m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                methods[key] = m;
            }
            if (m == null) return;
            try { m.Invoke(mb, null); }
            catch (TargetInvocationException e) { Report(e.InnerException); }
        }

        public static void Report(Exception e)
        {
            errors.Add(e);
            Console.Error.WriteLine(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
        }

        internal static void Resume(Coroutine co)
        {
            bool more;
            if (!co.owner || !co.owner.gameObject.activeInHierarchy) { coroutines.Remove(co); return; }
            try { more = co.routine.MoveNext(); }
            catch (Exception e) { Report(e); more = false; }
            if (!more) { coroutines.Remove(co); return; }
            co.resumeAt = Time.time + (co.routine.Current is WaitForSeconds w ? w.seconds : Time.deltaTime);
        }

        /// <summary>
        /// Null public or [SerializeField] fields of list, array or [Serializable] class type get an
        /// empty value, as Unity's serializer leaves them.
        /// </summary>
        internal static void FillSerializedFields(Component c)
        {
            for (var t = c.GetType(); t != null && t.Assembly != typeof(Engine).Assembly; t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!(f.IsPublic || f.IsDefined(typeof(SerializeField))) || f.GetValue(c) != null) continue;
                    var ft = f.FieldType;
                    if (ft.IsArray) f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0));
                    else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(ft));
                    else if (ft.IsClass && ft.IsDefined(typeof(SerializableAttribute), false) && ft != typeof(string) && !typeof(Object).IsAssignableFrom(ft)
                             && !typeof(Delegate).IsAssignableFrom(ft) && ft.GetConstructor(Type.EmptyTypes) != null)
                        f.SetValue(c, Activator.CreateInstance(ft));
                }
        }

        /// <summary>Copies a hierarchy with components of its own; references inside it point to the copy.</summary>
        internal static GameObject Clone(GameObject src, Dictionary<Object, Object> map)
        {
            var all = new List<Component>();
            GameObject Copy(GameObject s, Transform parent)
            {
                var g = new GameObject(s.name) { tag = s.tag };
                g.SetActiveQuiet(s.activeSelf);
                map[s] = g;
                var st = (RectTransform)s.transform; var gt = (RectTransform)g.transform;
                if (parent != null) { gt._parent = parent; parent.children.Add(gt); }
                gt.localPosition = st.localPosition; gt.localScale = st.localScale; gt.rotation = st.rotation; gt.sizeDelta = st.sizeDelta;
                map[st] = gt;
                foreach (var c in s.components.Where(c => !(c is Transform)))
                {
                    var copy = (Component)c.ShallowCopy();
                    copy.gameObject = g;
                    if (copy is MonoBehaviour mb) { mb.awoken = false; mb.started = false; }
                    g.components.Add(copy);
                    map[c] = copy;
                    all.Add(copy);
                }
                foreach (var ch in s.transform.children) Copy(ch.gameObject, gt);
                return g;
            }
            var root = Copy(src, null);
            foreach (var c in all)
                for (var t = c.GetType(); t != null && t != typeof(Object); t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        var v = f.GetValue(c);
                        if (f.Name == nameof(Component._go)) continue;
                        if (v is Object o && map.TryGetValue(o, out var m)) f.SetValue(c, m);
                        else if (v is ICloneable cl && !(v is string)) f.SetValue(c, cl.Clone());
                    }
            return root;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Loads the scene registered under name at the end of the frame.</summary>
        public static void LoadScene(string sceneName) => Engine.pendingScene = sceneName;
    }
}
