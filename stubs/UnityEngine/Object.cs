// Stand-in for Unity's object model (Object, GameObject, Component, MonoBehaviour, Transform):
// only what the game's scripts call, with no rendering. Not Unity itself.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        string _name;
        internal bool destroyed;

        public virtual string name { get { return _name; } set { _name = value; } }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return o != null; }
        public override bool Equals(object o) { return base.Equals(o); }
        public override int GetHashCode() { return base.GetHashCode(); }

        public static T Instantiate<T>(T original) where T : Object
        {
            return Copy(original, null);
        }
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return Copy(original, parent);
        }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            T copy = Copy(original, null);
            Transform t = ((GameObject)(Object)copy).transform;
            t.position = position;
            t.localRotation = rotation;
            return copy;
        }
        static T Copy<T>(T original, Transform parent) where T : Object
        {
            // Only a GameObject can be copied here; passing a component throws
            // InvalidCastException. Unity clones the component's object and returns the copy's
            // component.
            GameObject copy = ((GameObject)(Object)original).Clone(parent);
            copy.name = original.name + "(Clone)";
            return (T)(Object)copy;
        }

        /// <summary>Removes the object at the end of the frame.</summary>
        public static void Destroy(Object obj) { Host.toDestroy.Add(obj); }
        public static void DestroyImmediate(Object obj) { Host.Remove(obj); }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public bool activeSelf { get; private set; }

        public GameObject() : this("New Game Object") { }
        public GameObject(string name, params Type[] types)
        {
            this.name = name;
            activeSelf = true;
            Add(new Transform());
            Host.objects.Add(this);
            foreach (Type t in types) AddComponent(t);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public bool activeInHierarchy { get { return activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); } }
        /// <summary>
        /// Only the flag changes. Unity also calls OnEnable or OnDisable, and Awake on first
        /// activation, at once.
        /// </summary>
        public void SetActive(bool value) { activeSelf = value; }

        Component Add(Component c) { c.gameObject = this; components.Add(c); return c; }
        /// <summary>A component's RequireComponent types are added first, unless already there.</summary>
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (!components.Any(r.type.IsInstanceOfType)) AddComponent(r.type);
            return Add((Component)Activator.CreateInstance(type));
        }
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

        /// <summary>Only active objects are found.</summary>
        public static GameObject Find(string name)
        {
            // Uses a plain name match. Unity also treats a name containing / as a path through the
            // hierarchy.
            return Host.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }

        internal GameObject Clone(Transform parent)
        {
            GameObject copy = new GameObject(name);
            copy.tag = tag;
            copy.activeSelf = activeSelf;
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localScale = transform.localScale;
            copy.transform.localRotation = transform.localRotation;
            copy.transform.SetParent(parent);
            // Fields are copied by MemberwiseClone, so one that points into the original hierarchy
            // still does in the copy. Unity points such references at the cloned objects.
            foreach (Component c in components.Skip(1)) copy.Add(c.Copy());
            foreach (Transform child in transform.children.ToList()) child.gameObject.Clone(copy.transform);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

        /// <summary>A copy for an instantiated object: field values kept, lifecycle not yet run.</summary>
        internal virtual Component Copy() { return (Component)MemberwiseClone(); }
    }

    public class Behaviour : Component { }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        internal override Component Copy()
        {
            MonoBehaviour copy = (MonoBehaviour)base.Copy();
            copy.awoken = copy.started = false;
            return copy;
        }

        internal void Call(string method)
        {
            var m = GetType().GetMethod(method, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
            // Awake and Start wait for Host.Frame here, whereas Unity calls Awake as an active
            // object is created. A Start returning IEnumerator is invoked but its result is
            // dropped, so none of its body runs.
            if (m != null) m.Invoke(this, null);
        }

        /// <summary>Runs to the first yield now, then on later frames once its wait has passed.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine c = new Coroutine { owner = this, routine = routine };
            c.Step();
            return c;
        }

        public static void print(object message) { Console.WriteLine(message); }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal long resumeAt;

        internal void Step()
        {
            Host.coroutines.Remove(this);
            if (!routine.MoveNext()) return;
            WaitForSeconds wait = routine.Current as WaitForSeconds;
            resumeAt = Host.time + (wait == null ? 1 : (long)(wait.seconds * 1000));
            Host.coroutines.Add(this);
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Transform : Component
    {
        Transform _parent;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Quaternion localRotation = Quaternion.identity;

        internal Vector3 lossyScale { get { return _parent is null ? localScale : Vector3.Scale(_parent.lossyScale, localScale); } }

        /// <summary>World position: the parent's position plus the parent's scale times the local one.</summary>
        public Vector3 position
        {
            // Rotation is ignored here. Unity also rotates the local offset by the parent's
            // rotation.
            get { return _parent is null ? localPosition : _parent.position + Vector3.Scale(_parent.lossyScale, localPosition); }
            set
            {
                Vector3 s = _parent is null ? Vector3.one : _parent.lossyScale;
                Vector3 d = _parent is null ? value : value - _parent.position;
                localPosition = new Vector3(d.x / s.x, d.y / s.y, d.z / s.z);
            }
        }

        /// <summary>Setting the parent keeps the world position.</summary>
        public Transform parent
        {
            get { return _parent; }
            set { Vector3 p = position; SetParent(value); position = p; }
        }

        internal void SetParent(Transform p)
        {
            if (_parent is not null) _parent.children.Remove(this);
            _parent = p;
            if (p is not null) p.children.Add(this);
        }

        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        /// <summary>A direct child by name, shown or not.</summary>
        public Transform FindChild(string n) { return children.FirstOrDefault(c => c.name == n); }
    }

    public class SerializeField : Attribute { }

    public class RequireComponent : Attribute
    {
        internal readonly Type type;
        public RequireComponent(Type type) { this.type = type; }
    }
}
