// Stand-in for Unity's engine (UnityEngine): the player loop (frames, life cycle, coroutines, triggers, scenes, Instantiate), Time, Application. Not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

#pragma warning disable SYSLIB0050

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        internal int mode, frame;   // mode: 0 next frame, 1 WaitForSeconds, 2 WaitForFixedUpdate
        internal double until;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public static class Time
    {
        internal static double now, real;
        public static float time => (float)now;
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        /// <summary>
        /// Here fixedDeltaTime is the frame length, with one fixed phase per Step; in Unity it is a
        /// separate setting, 0.02 by default, and several fixed steps may run in one frame.
        /// </summary>
        public static float fixedDeltaTime => Engine.frameLength;
        public static float timeScale { get; set; } = 1f;
        public static float realtimeSinceStartup => (float)real;
        public static int frameCount { get; internal set; }
    }

    public static class Application
    {
        public static int loadedLevel { get; internal set; }
        public static void LoadLevel(int index) => Engine.Request(index, index.ToString());
        public static void LoadLevel(string name) => Engine.Request(Engine.IndexOf(name), name);
        /// <summary>
        /// OpenURL and Quit only log a line; Unity opens the address in a browser and closes a
        /// built player.
        /// </summary>
        public static void OpenURL(string url) => Debug.Log("OpenURL: " + url);
        public static void Quit() => Debug.Log("Application.Quit");
    }

    public static class Engine
    {
        public static float frameLength = 1f / 30f;

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Component> components = new List<Component>();
        internal static List<(Object obj, double at)> destroys = new List<(Object, double)>();
        static List<Coroutine> routines = new List<Coroutine>();
        static Dictionary<int, (string name, Action build)> scenes = new Dictionary<int, (string, Action)>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        static Dictionary<Type, FieldInfo[]> fields = new Dictionary<Type, FieldInfo[]>();
        static int pending = -1, hold, ids;   // hold > 0: Awake deferred (scene builder or clone running)

        internal static int NextId() => ++ids;

        public static void Reset()
        {
            foreach (var o in objects) o.destroyed = true;
            foreach (var c in components) c.destroyed = true;
            objects.Clear(); components.Clear(); destroys.Clear(); routines.Clear(); scenes.Clear(); touching.Clear();
            pending = -1; hold = 0;
            Time.now = Time.real = 0; Time.deltaTime = Time.unscaledDeltaTime = 0f; Time.timeScale = 1f; Time.frameCount = 0;
            Application.loadedLevel = 0;
        }

        public static void RegisterScene(int index, string name, Action build) => scenes[index] = (name, build);

        public static void LoadScene(int index)
        {
            pending = -1;
            if (scenes.TryGetValue(index, out var scene)) Load(index, scene.build);
            else Debug.LogError("Scene " + index + " couldn't be loaded: not registered");
        }

        internal static int IndexOf(string name) => scenes.Where(s => s.Value.name == name).Select(s => s.Key).DefaultIfEmpty(-1).First();

        internal static void Request(int index, string label)
        {
            if (scenes.ContainsKey(index)) pending = index;
            else Debug.LogError("Scene '" + label + "' couldn't be loaded: not registered");
        }

        static void Load(int index, Action build)
        {
            foreach (var g in objects.Where(g => g.tr.p is null && !g.keep).ToArray()) DestroyNow(g);
            Application.loadedLevel = index;
            hold++;
            try { build(); }
            catch (Exception e) { Report(e); }
            finally { hold--; }
            foreach (var g in objects.Where(g => g.tr.p is null).ToArray()) Refresh(g);
        }

        public static void Step(int frames = 1)
        {
            for (int i = 0; i < frames; i++)
            {
                Time.frameCount++;
                // Every Step advances deltaTime and realtimeSinceStartup by the fixed frameLength,
                // with game time scaled by timeScale. Unity uses measured wall-clock time instead.
                Time.unscaledDeltaTime = frameLength;
                Time.deltaTime = frameLength * Time.timeScale;
                Time.now += Time.deltaTime;
                Time.real += frameLength;
                foreach (var b in Live()) if (!b.started) { b.started = true; Call(b, "Start"); }
                // No FixedUpdate method is ever called here, unlike Unity. Trigger messages and
                // WaitForFixedUpdate coroutines take its place, once per Step and only while
                // timeScale is above zero.
                if (Time.timeScale > 0f) { Triggers(); Resume(true); }
                foreach (var b in Live()) if (b.started) Call(b, "Update");
                Resume(false);
                foreach (var b in Live()) if (b.started) Call(b, "LateUpdate");
                for (int k = 0; k < destroys.Count; k++)
                    if (destroys[k].at <= Time.now + 1e-6) { var o = destroys[k].obj; destroys.RemoveAt(k--); DestroyNow(o); }
                if (pending >= 0) LoadScene(pending);
                Input.EndFrame();
            }
        }

        static IEnumerable<Behaviour> Live() => components.OfType<Behaviour>().ToArray().Where(b => b.live && !b.destroyed);

        // Life cycle: a behaviour is awoken once its object is active (and no builder or clone is running),
        // and "live" (OnEnable called) while awoken, enabled and active.
        internal static void Refresh(GameObject g)
        {
            if (hold > 0) return;
            foreach (var c in g.comps.ToArray()) if (c is Behaviour b) Sync(b);
            foreach (var k in g.tr.kids.ToArray()) Refresh(k.gameObject);
        }

        internal static void Sync(Behaviour b)
        {
            if (hold > 0 || b.destroyed) return;
            bool active = b.gameObject.activeInHierarchy;
            if (active && !b.awoken)
            {
                b.awoken = true;
                Call(b, "Awake");
                active = !b.destroyed && b.gameObject.activeInHierarchy;
            }
            bool want = active && b.on && b.awoken;
            if (want != b.live)
            {
                b.live = want;
                Call(b, want ? "OnEnable" : "OnDisable");
            }
            if (!active && b is MonoBehaviour m) StopAll(m);
        }

        internal static Component Make(Type type, GameObject g)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.go = g;
            g.comps.Add(c);
            components.Add(c);
            return c;
        }

        internal static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject g)
            {
                var tree = g.GetComponentsInChildren<Transform>(true).Select(t => t.gameObject).ToArray();
                foreach (var x in tree) foreach (var c in x.comps.ToArray()) Disable(c);
                foreach (var x in tree)
                {
                    foreach (var c in x.comps.ToArray()) Kill(c);
                    x.destroyed = true;
                }
                g.tr.p?.kids.Remove(g.tr);
                g.tr.p = null;
                objects.RemoveAll(x => x.destroyed);
            }
            else if (o is Component c)
            {
                if (c is Transform) return;
                Disable(c);
                Kill(c);
                c.go.comps.Remove(c);
            }
            else o.destroyed = true;
            components.RemoveAll(x => x.destroyed);
        }

        static void Disable(Component c)
        {
            if (!(c is Behaviour b)) return;
            if (b.live) { b.live = false; Call(b, "OnDisable"); }
            if (b is MonoBehaviour m) StopAll(m);
        }

        static void Kill(Component c)
        {
            if (c is Behaviour b && b.awoken) Call(b, "OnDestroy");
            c.destroyed = true;
        }

        // Reflection: the most derived method of that name (argc < 0: none or one parameter).
        internal static MethodInfo Method(Type type, string name, int argc)
        {
            if (methods.TryGetValue((type, name, argc), out var m)) return m;
            for (var t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .FirstOrDefault(x => x.Name == name && (argc < 0 ? x.GetParameters().Length <= 1 : x.GetParameters().Length == argc));
            return methods[(type, name, argc)] = m;
        }

        static void Call(Component c, string name, params object[] args)
        {
            var m = Method(c.GetType(), name, args.Length);
            if (m == null) return;
            try { m.Invoke(c, args); }
            catch (Exception e) { Report(e); }
        }

        static void Report(Exception e)
        {
            while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
            Debug.LogException(e);
        }

        internal static void Send(IEnumerable<Component> targets, string name, object arg)
        {
            bool found = false;
            foreach (var c in targets.OfType<MonoBehaviour>().ToArray())
            {
                var m = Method(c.GetType(), name, -1);
                if (m == null || c.destroyed) continue;
                found = true;
                try
                {
                    var ps = m.GetParameters();
                    var type = ps.Length == 0 ? null : ps[0].ParameterType;
                    // A string argument is converted with Convert.ChangeType to the receiver's
                    // parameter type, which Unity's SendMessage does not do.
                    m.Invoke(c, type == null ? null : new[] { arg is string s && type != typeof(string) ? Convert.ChangeType(s, type, CultureInfo.InvariantCulture) : arg });
                }
                catch (Exception e) { Report(e); }
            }
            if (!found) Debug.LogError("SendMessage " + name + " has no receiver!");
        }

        // Coroutines
        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = owner };
            c.stack.Push(routine);
            routines.Add(c);
            Advance(c);
            return c;
        }

        internal static void StopAll(MonoBehaviour owner)
        {
            foreach (var c in routines) if (c.owner == owner) c.done = true;
        }

        static void Advance(Coroutine c)
        {
            while (!c.done)
            {
                var e = c.stack.Peek();
                bool more;
                try { more = e.MoveNext(); }
                catch (Exception x) { Report(x); c.done = true; break; }
                if (c.done) break;
                if (!more)
                {
                    c.stack.Pop();
                    c.done = c.stack.Count == 0;
                    continue;
                }
                if (e.Current is IEnumerator sub) { c.stack.Push(sub); continue; }
                c.frame = Time.frameCount;
                // Any yielded value other than WaitForSeconds, WaitForFixedUpdate or an
                // IEnumerator waits one frame. A yielded Coroutine therefore does not wait for
                // that coroutine to finish, as it would in Unity.
                c.mode = e.Current is WaitForSeconds ? 1 : e.Current is WaitForFixedUpdate ? 2 : 0;
                if (e.Current is WaitForSeconds w) c.until = Time.now + w.seconds;
                break;
            }
        }

        static void Resume(bool fixedStep)
        {
            foreach (var c in routines.ToArray())
                if (!c.done && c.frame < Time.frameCount
                    && (fixedStep ? c.mode == 2 : c.mode == 0 || c.mode == 1 && Time.now >= c.until - 1e-6))
                    Advance(c);
            routines.RemoveAll(c => c.done);
        }

        // Triggers: spheres of Collider.radius around each collider's position.
        static void Triggers()
        {
            var cols = components.OfType<Collider>().Where(c => c.gameObject.activeInHierarchy).ToArray();
            var pos = cols.Select(c => c.transform.position).ToArray();
            var body = cols.Select(c => c.attachedRigidbody).ToArray();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < cols.Length; i++)
                if (cols[i].isTrigger)
                    for (int j = 0; j < cols.Length; j++)
                        if (!cols[j].isTrigger && cols[j].gameObject != cols[i].gameObject && (body[i] is null || body[i] != body[j])
                            && Vector3.Distance(pos[i], pos[j]) <= cols[i].radius + cols[j].radius)
                            now.Add((cols[i], cols[j]));
            var old = touching;
            touching = now;
            foreach (var (a, b) in old)
                if (!now.Contains((a, b)) && !a.destroyed && !b.destroyed && a.gameObject.activeInHierarchy) SendTrigger(a, "OnTriggerExit", b);
            foreach (var (a, b) in now)
                if (!old.Contains((a, b))) SendTrigger(a, "OnTriggerEnter", b);
        }

        static void SendTrigger(Collider trigger, string name, Collider other)
        {
            // Only behaviours on the trigger's own object get the message; Unity also sends it to
            // the other collider's object.
            foreach (var m in trigger.gameObject.comps.OfType<MonoBehaviour>().ToArray()) if (!m.destroyed) Call(m, name, other);
        }

        // Instantiate: copy the hierarchy, then the serialized fields with references into it remapped.
        internal static Object Clone(Object original, bool place, Vector3 position, Quaternion rotation)
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            var src = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            hold++;
            var root = Copy(src, map);
            foreach (var kv in map)
                if (kv.Key is Component c)
                {
                    CopyFields(c, kv.Value, map, 0);
                    InitFields(kv.Value, 0);
                }
            root.name = src.name + "(Clone)";
            root.tr.lp = place ? position : src.tr.position;
            root.tr.lr = place ? rotation : src.tr.rotation;
            hold--;
            Refresh(root);
            return (Object)map[original];
        }

        static GameObject Copy(GameObject s, Dictionary<object, object> map)
        {
            var g = new GameObject(s.name) { tag = s.tag, self = s.self };
            if (s.tr is RectTransform) g.AddComponent(s.tr.GetType());
            map[s] = g;
            map[s.tr] = g.tr;
            g.tr.lp = s.tr.lp; g.tr.lr = s.tr.lr; g.tr.ls = s.tr.ls;
            foreach (var c in s.comps)
                if (!(c is Transform))
                {
                    var n = Make(c.GetType(), g);
                    map[c] = n;
                    if (c is Behaviour b) ((Behaviour)n).on = b.on;
                }
            foreach (var k in s.tr.kids)
            {
                var t = Copy(k.gameObject, map).tr;
                t.p = g.tr;
                g.tr.kids.Add(t);
            }
            return g;
        }

        static void CopyFields(object from, object to, Dictionary<object, object> map, int depth)
        {
            foreach (var f in Fields(from.GetType())) f.SetValue(to, Dup(f.GetValue(from), map, depth));
        }

        static object Dup(object v, Dictionary<object, object> map, int depth)
        {
            if (v is Object o) return map.TryGetValue(o, out var n) ? n : o;
            if (v is Array a)
            {
                var r = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) r.SetValue(Dup(a.GetValue(i), map, depth), i);
                return r;
            }
            if (v is IList l && IsList(v.GetType()))
            {
                var r = (IList)Activator.CreateInstance(v.GetType());
                foreach (var x in l) r.Add(Dup(x, map, depth));
                return r;
            }
            if (v != null && depth < 7 && IsSerializableClass(v.GetType()))
            {
                var r = New(v.GetType());
                CopyFields(v, r, map, depth + 1);
                return r;
            }
            return v;
        }

        // Serialized fields: public or [SerializeField] (any field of an engine component), of a type Unity serializes.
        static FieldInfo[] Fields(Type type)
        {
            if (fields.TryGetValue(type, out var r)) return r;
            var list = new List<FieldInfo>();
            for (var t = type; t != null && t != typeof(Transform) && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    if (!f.IsNotSerialized && !f.IsInitOnly && IsSerialized(f.FieldType)
                        && (f.IsPublic || f.IsDefined(typeof(SerializeField), true) || t.Assembly == typeof(Engine).Assembly && t != typeof(Object)))
                        list.Add(f);
            return fields[type] = list.ToArray();
        }

        static bool IsList(Type t) => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);

        static bool IsSerializableClass(Type t) => t.IsClass && !t.IsAbstract && (t.Attributes & TypeAttributes.Serializable) != 0
            && !typeof(Object).IsAssignableFrom(t) && !(t.Namespace ?? "").StartsWith("System");

        static bool IsSerialized(Type t) => t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || IsSerializableClass(t)
            || t.IsArray && t.GetArrayRank() == 1 && IsSerialized(t.GetElementType())
            || IsList(t) && IsSerialized(t.GetGenericArguments()[0]);

        static object New(Type t) => t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
            ? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);

        internal static void InitFields(object o, int depth)
        {
            foreach (var f in Fields(o.GetType()))
            {
                var t = f.FieldType;
                var v = f.GetValue(o);
                bool nested = depth < 7 && IsSerializableClass(t);
                if (v == null && (t == typeof(string) || t.IsArray || IsList(t) || nested))
                    f.SetValue(o, v = t == typeof(string) ? "" : t.IsArray ? Array.CreateInstance(t.GetElementType(), 0) : IsList(t) ? Activator.CreateInstance(t) : New(t));
                if (nested) InitFields(v, depth + 1);
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) => Application.LoadLevel(sceneBuildIndex);
        public static void LoadScene(string sceneName) => Application.LoadLevel(sceneName);
    }
}
