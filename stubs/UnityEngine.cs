// Stand-in for the Unity engine's object world (not the engine): game objects, components,
// messages, coroutines, prefabs, scenes and the frame loop, as far as the game's scripts use them.
// The host (example/) registers the scenes and prefabs and runs the frames through Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine {
    public class Object {
        internal bool destroyed;
        public virtual string name { get; set; }

        static bool Alive(Object o) => (object)o != null && !o.destroyed;
        public static implicit operator bool(Object o) => Alive(o);
        public static bool operator ==(Object a, Object b) => Alive(a) ? ReferenceEquals(a, b) : !Alive(b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => base.Equals(o);
        public override int GetHashCode() => base.GetHashCode();

        internal Object Copy() => (Object)MemberwiseClone();

        public static T Instantiate<T>(T original) where T : Object {
            if (!(original is GameObject g)) throw new ArgumentException("The Object you want to instantiate is null.");
            // Only a GameObject can be copied here; a component throws, unlike Unity, which copies
            // the component's object and returns the copied component.
            return (T)(Object)Engine.Build(() => Engine.Clone(g));
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object {
            if (!(original is GameObject g)) throw new ArgumentException("The Object you want to instantiate is null.");
            return (T)(Object)Engine.Build(() => { var copy = Engine.Clone(g); copy.transform.position = position; return copy; });
        }

        public static void Destroy(Object obj) {
            if (obj) Engine.doomed.Add(obj);
        }

        public static void DontDestroyOnLoad(Object obj) {
            ((GameObject)obj).keep = true;
        }

        public static Object FindObjectOfType(Type type) =>
            Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).FirstOrDefault(type.IsInstanceOfType);
    }

    public class GameObject : Object {
        internal readonly List<Component> components = new List<Component>();
        internal readonly bool isAsset;
        internal bool keep;
        public string tag = "Untagged";
        public int layer;
        internal bool activeSelf { get; private set; } = true;
        public Transform transform { get; }

        public GameObject(string name) {
            this.name = name;
            isAsset = Engine.asset;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            if (!isAsset) Engine.Born(this);
        }

        public bool activeInHierarchy => activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Switching an object off sends no OnDisable to its behaviours, unlike Unity.
        /// </summary>
        public void SetActive(bool value) {
            if (activeSelf == value) return;
            activeSelf = value;
            if (value && !isAsset && Engine.building == 0) Engine.WakeTree(this);
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new() {
            var c = new T { gameObject = this };
            components.Add(c);
            if (!isAsset && Engine.building == 0 && activeInHierarchy) Engine.Wake(c);
            return c;
        }

        public void SendMessage(string methodName, object value = null) {
            if (!Engine.Send(this, methodName, value)) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        /// <summary>
        /// Matches the name only; a path with slashes, which Unity follows through the hierarchy,
        /// finds nothing here unless an object bears that exact name.
        /// </summary>
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();
    }

    public class Component : Object {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component {
        /// <summary>
        /// A plain field: changing it sends neither OnEnable nor OnDisable, unlike Unity.
        /// </summary>
        public bool enabled = true;
        internal bool awoken, started;
    }

    public class MonoBehaviour : Behaviour {
        /// <summary>Starts the named method, which returns IEnumerator, as a coroutine.</summary>
        public void StartCoroutine(string methodName) {
            // Only by name and without an argument, returning nothing; Unity also accepts an
            // IEnumerator, or a name with one value, and returns the Coroutine.
            Engine.StartCoroutine(this, (IEnumerator)Engine.Method(GetType(), methodName).Invoke(this, null));
        }
    }

    public class WaitForSeconds {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>
    /// What the host drives: scenes and prefabs it registers, the frame step, and the live objects.
    /// </summary>
    public static class Engine {
        class Routine { public MonoBehaviour owner; public IEnumerator it; public float wait; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> doomed = new List<Object>();
        internal static bool asset;
        internal static int building;
        internal static float clock;
        static List<GameObject> born = new List<GameObject>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static string pendingScene;

        /// <summary>Live scene objects, in the order they were made.</summary>
        public static IEnumerable<GameObject> Objects => objects.ToArray();

        public static void AddScene(string name, Action build) { scenes[name] = build; }

        public static void AddResource(string path, Object prefab) { resources[path] = prefab; }

        /// <summary>Builds a prefab: an asset that the scene, Find, tags and the loop never see.</summary>
        public static GameObject Prefab(Func<GameObject> build) {
            var outer = asset;
            asset = true;
            try { return build(); } finally { asset = outer; }
        }

        /// <summary>Destroys every object, kept ones too, and resets time.</summary>
        public static void Reset() {
            foreach (var o in objects.ToArray()) Kill(o);
            doomed.Clear();
            routines.Clear();
            pendingScene = null;
            Time.timeScale = 1;
            Application.targetFrameRate = 30;
        }

        /// <summary>Builds the named scene now; its objects wake once all of them exist.</summary>
        public static void LoadScene(string name) {
            System.Console.WriteLine("scene: " + name);
            Build(() => { scenes[name](); return null; });
        }

        internal static GameObject Build(Func<GameObject> make) {
            building++;
            GameObject made;
            try { made = make(); } finally { building--; }
            if (building == 0) {
                var woken = born;
                born = new List<GameObject>();
                foreach (var o in woken) if (o.activeInHierarchy) foreach (var c in o.components.ToArray()) Wake(c);
            }
            return made;
        }

        internal static void Born(GameObject o) {
            objects.Add(o);
            if (building > 0) born.Add(o);
        }

        internal static void Wake(Component c) {
            if (!(c is MonoBehaviour b)) return;
            if (!b.awoken) {
                b.awoken = true;
                Call(b, "Awake", null);
            }
            if (b.enabled) Call(b, "OnEnable", null);
        }

        internal static void WakeTree(GameObject o) {
            if (!o.activeInHierarchy) return;
            foreach (var c in o.components.ToArray()) Wake(c);
            foreach (var child in o.transform.children.ToArray()) WakeTree(child.gameObject);
        }

        /// <summary>Copies a prefab with its children; references inside it point at the copies.</summary>
        internal static GameObject Clone(GameObject original) {
            var map = new Dictionary<Object, Object>();
            var copy = CopyTree(original, null, map);
            copy.name += "(Clone)";
            foreach (var c in map.Values.OfType<Behaviour>()) {
                for (var t = c.GetType(); t != typeof(Component); t = t.BaseType) {
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
                        var v = f.GetValue(c);
                        if (v is Object o && map.TryGetValue(o, out var n)) f.SetValue(c, n);
                        if (v is UnityEvent e) f.SetValue(c, e.Remap(map));
                    }
                }
            }
            return copy;
        }

        static GameObject CopyTree(GameObject original, Transform parent, Dictionary<Object, Object> map) {
            var copy = new GameObject(original.name) { tag = original.tag, layer = original.layer };
            copy.SetActive(original.activeSelf);
            map[original] = copy;
            map[original.transform] = copy.transform;
            copy.transform.SetParent(parent);
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localScale = original.transform.localScale;
            foreach (var c in original.components.Where(c => !(c is Transform))) {
                var k = (Component)c.Copy();
                k.gameObject = copy;
                copy.components.Add(k);
                map[c] = k;
            }
            foreach (var child in original.transform.children) CopyTree(child.gameObject, copy.transform, map);
            return copy;
        }

        internal static MethodInfo Method(Type type, string name) {
            if (!methods.TryGetValue((type, name), out var m)) {
                m = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).FirstOrDefault(x => x.Name == name);
                methods[(type, name)] = m;
            }
            return m;
        }

        /// <summary>Calls the method on the behaviour where it has one; a method that returns IEnumerator starts as a coroutine.</summary>
        internal static bool Call(MonoBehaviour b, string name, object value) {
            var m = Method(b.GetType(), name);
            if (m == null) return false;
            try {
                var result = m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { value });
                if (result is IEnumerator it) StartCoroutine(b, it);
            }
            catch (Exception e) {
                Debug.LogError(e is TargetInvocationException t ? t.InnerException : e);
            }
            return true;
        }

        internal static bool Send(GameObject o, string name, object value) {
            bool received = false;
            foreach (var b in o.components.OfType<MonoBehaviour>().ToArray()) received |= Call(b, name, value);
            return received;
        }

        /// <summary>Sends the message to every awake, enabled behaviour of the active objects.</summary>
        public static void Broadcast(string name, object value) {
            foreach (var b in Live<MonoBehaviour>().Where(b => b.awoken)) Call(b, name, value);
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator it) {
            var r = new Routine { owner = owner, it = it };
            if (Advance(r)) routines.Add(r);
        }

        static bool Advance(Routine r) {
            if (!r.it.MoveNext()) return false;
            r.wait = r.it.Current is WaitForSeconds w ? w.seconds : 0;
            return true;
        }

        internal static T[] Live<T>() where T : Component =>
            objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).Where(c => !(c is Behaviour b) || b.enabled).ToArray();

        /// <summary>One frame: Start, Update, coroutines, LateUpdate (tweens), physics, then destroys and a pending scene load.</summary>
        public static void Step() {
            foreach (var b in Live<MonoBehaviour>().Where(b => b.awoken && !b.started)) {
                b.started = true;
                Call(b, "Start", null);
            }
            foreach (var b in Live<MonoBehaviour>().Where(b => b.started)) Call(b, "Update", null);
            foreach (var r in routines.ToArray()) {
                if (!r.owner) routines.Remove(r);
                else if (r.owner.gameObject.activeInHierarchy && (r.wait -= Time.deltaTime) <= 1e-4f) {
                    try {
                        if (!Advance(r)) routines.Remove(r);
                    }
                    catch (Exception e) {
                        routines.Remove(r);
                        Debug.LogError(e);
                    }
                }
            }
            foreach (var b in Live<MonoBehaviour>().Where(b => b.started)) Call(b, "LateUpdate", null);
            // Physics steps once per frame after LateUpdate, unlike Unity, which runs it on a
            // fixed timestep ahead of Update.
            Physics2D.Step();
            foreach (var o in doomed.ToArray()) {
                if (o is GameObject g) Kill(g);
                else if (o is Component c) {
                    c.destroyed = true;
                    c.gameObject.components.Remove(c);
                }
            }
            doomed.Clear();
            if (pendingScene != null) {
                var name = pendingScene;
                pendingScene = null;
                foreach (var o in objects.ToArray()) if (!Root(o).keep) Kill(o);
                LoadScene(name);
            }
            clock += 1f / Application.targetFrameRate;
        }

        static GameObject Root(GameObject o) => o.transform.parent == null ? o : Root(o.transform.parent.gameObject);

        /// <summary>
        /// No OnDestroy is sent to the object's behaviours, unlike Unity.
        /// </summary>
        static void Kill(GameObject o) {
            if (o.destroyed) return;
            o.destroyed = true;
            foreach (var c in o.components) c.destroyed = true;
            foreach (var child in o.transform.children.ToArray()) Kill(child.gameObject);
            o.transform.SetParent(null);
            objects.Remove(o);
        }
    }
}
