// Stand-in for Unity's engine (UnityEngine): objects, game objects, components, behaviours, colliders. Not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

#pragma warning disable 660, 661
namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        internal int id = Engine.NextId();
        string objectName = "";

        public virtual string name { get { return objectName; } set { objectName = value; } }

        static bool Dead(Object o) => o is null || o.destroyed;
        public static bool operator ==(Object a, Object b) => Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !Dead(o);
        public override string ToString() => name + " (" + GetType().Name + ")";

        public static Object Instantiate(Object original) => Engine.Clone(original, false, default, default);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Engine.Clone(original, true, position, rotation);
        public static T Instantiate<T>(T original) where T : Object => (T)Engine.Clone(original, false, default, default);

        public static void Destroy(Object obj, float t = 0f)
        {
            if (obj) Engine.destroys.Add((obj, Time.now + t));
        }

        public static void DontDestroyOnLoad(Object target)
        {
            var g = target as GameObject ?? (target as Component)?.gameObject;
            if (g) g.transform.root.gameObject.keep = true;
        }

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
        public static T[] FindObjectsOfType<T>() where T : Object =>
            Engine.components.OfType<T>().Where(c => (c as Component).gameObject.activeInHierarchy).ToArray();
    }

    public class GameObject : Object
    {
        internal List<Component> comps = new List<Component>();
        internal Transform tr;
        internal bool self = true, keep;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            Engine.objects.Add(this);
            tr = (Transform)Engine.Make(typeof(Transform), this);
            foreach (var t in components) AddComponent(t);
        }

        public Transform transform => tr;
        /// <summary>
        /// Any string is accepted as a tag here, unlike Unity, which throws when a tag that is not
        /// defined in the project's tag list is assigned.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public bool CompareTag(string t) => tag == t;
        public bool activeSelf => self;
        public bool activeInHierarchy => self && (tr.p is null || tr.p.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (self == value) return;
            bool was = activeInHierarchy;
            self = value;
            if (was != activeInHierarchy) Engine.Refresh(this);
        }

        public T GetComponent<T>()
        {
            foreach (var c in comps) if (c is T t) return t;
            return default;
        }
        public Component GetComponent(Type type) => comps.FirstOrDefault(type.IsInstanceOfType);
        public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            Collect(list, includeInactive);
            return list.ToArray();
        }
        void Collect<T>(List<T> list, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) return;
            list.AddRange(comps.OfType<T>());
            foreach (var k in tr.kids) k.gameObject.Collect(list, includeInactive);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(r.m_Type0) == null) AddComponent(r.m_Type0);
            if (typeof(Transform).IsAssignableFrom(type))
            {
                if (type.IsInstanceOfType(tr)) return tr;
                var n = (Transform)Engine.Make(type, this);
                n.Adopt(tr);
                comps.Remove(n);
                comps[0] = n;
                Engine.components.Remove(tr);
                tr.destroyed = true;
                return tr = n;
            }
            var c = Engine.Make(type, this);
            Engine.InitFields(c, 0);
            if (c is Behaviour b) Engine.Sync(b);
            return c;
        }

        /// <summary>
        /// Only an exact match on the whole name is tried here, whereas Unity's GameObject.Find
        /// also treats a name containing '/' as a path through the hierarchy.
        /// </summary>
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

        public void SendMessage(string methodName, object value = null) => Engine.Send(comps, methodName, value);
        public void BroadcastMessage(string methodName, object parameter = null) => Engine.Send(GetComponentsInChildren<Component>(), methodName, parameter);
    }

    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject => go;
        public Transform transform => go.tr;
        public override string name { get { return go.name; } set { go.name = value; } }
        public string tag { get { return go.tag; } set { go.tag = value; } }
        public bool CompareTag(string t) => go.tag == t;
        public T GetComponent<T>() => go.GetComponent<T>();
        public Component GetComponent(Type type) => go.GetComponent(type);
        public T GetComponentInChildren<T>(bool includeInactive = false) => go.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go.GetComponentsInChildren<T>(includeInactive);
        public void SendMessage(string methodName, object value = null) => go.SendMessage(methodName, value);
        public void BroadcastMessage(string methodName, object parameter = null) => go.BroadcastMessage(methodName, parameter);
    }

    public class Behaviour : Component
    {
        internal bool on = true, awoken, live, started;

        public bool enabled
        {
            get { return on; }
            set
            {
                if (on == value) return;
                on = value;
                Engine.Sync(this);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartRoutine(this, routine);
        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null) routine.done = true;
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }

    public class Collider : Component
    {
        public bool isTrigger;
        /// <summary>
        /// The radius sits on the base Collider here, while in Unity only shape-specific colliders
        /// such as SphereCollider or CapsuleCollider carry a radius.
        /// </summary>
        public float radius = 0.5f;

        public Rigidbody attachedRigidbody
        {
            get
            {
                for (var t = transform; t; t = t.parent)
                    if (t.GetComponent<Rigidbody>() is Rigidbody r && r) return r;
                return null;
            }
        }
    }

    public class Rigidbody : Component
    {
        public RigidbodyConstraints constraints;
    }

    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
        FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64,
        FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
    }
}
