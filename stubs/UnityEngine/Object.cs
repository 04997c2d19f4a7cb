// A plain stand-in for the Unity engine, not the engine: objects, components and behaviours, with
// only the members that the scripts in src/ call. The host's side is in Host.cs.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        private string objectName;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

        public static bool operator ==(Object a, Object b) { return IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }
        public override bool Equals(object o) { return o is Object other ? this == other : o == null && IsNull(this); }
        public override int GetHashCode() { return base.GetHashCode(); }
        /// <summary>
        /// This gives the bare name, unlike Unity, whose ToString adds the type in parentheses
        /// after it.
        /// </summary>
        public override string ToString() { return name; }

        public static void Destroy(Object o) { Host.Destroy(o); }
        public static GameObject Instantiate(GameObject original) { return Host.Instantiate(original, null, null); }
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) { return Host.Instantiate(original, position, rotation); }
    }

    public class ScriptableObject : Object
    {
        // Runs no constructor, as the engine does (Item has none without parameters).
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            return (T)System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(typeof(T));
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CreateAssetMenuAttribute : Attribute { }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal int sceneIndex = -1;     // build index of its scene, -1 for a prefab
        public SceneManagement.Scene scene { get { return new SceneManagement.Scene { buildIndex = sceneIndex }; } }
        internal bool activeSelf = true;
        /// <summary>
        /// Any string can be set and compared here, while Unity throws when a tag that is not
        /// defined in the project is set.
        /// </summary>
        public string tag = "Untagged";
        public int layer;

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            Host.Register(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public GameObject gameObject { get { return this; } }

        public bool activeInHierarchy
        {
            get { return activeSelf && !destroyed && (transform.parentT == null || transform.parentT.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
            Host.ActiveChanged(this);
        }

        public bool CompareTag(string t) { return tag == t; }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.go = this;
            components.Add(c);
            Host.Added(c);
            return c;
        }

        public T GetComponent<T>() where T : class
        {
            foreach (Component c in components)
                if (!c.destroyed && c is T t) return t;
            return null;
        }

        public T[] GetComponents<T>() where T : class
        {
            List<T> all = new List<T>();
            foreach (Component c in components)
                if (!c.destroyed && c is T t) all.Add(t);
            return all.ToArray();
        }

        public T GetComponentInChildren<T>() where T : class
        {
            T own = GetComponent<T>();
            if (own != null) return own;
            foreach (Transform child in transform.children)
                if (child.gameObject.activeInHierarchy)
                {
                    T found = child.gameObject.GetComponentInChildren<T>();
                    if (found != null) return found;
                }
            return null;
        }

        public static GameObject Find(string name)
        {
            if (name == null) throw new ArgumentNullException(nameof(name));
            return Host.Find(g => g.name == name);
        }

        public static GameObject FindWithTag(string tag) { return Host.Find(g => g.tag == tag); }
        public static GameObject FindGameObjectWithTag(string tag) { return FindWithTag(tag); }
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }
        public override string name { get { return go.name; } set { go.name = value; } }
        public string tag { get { return go.tag; } set { go.tag = value; } }
        public bool CompareTag(string t) { return go.tag == t; }
        public T GetComponent<T>() where T : class { return go.GetComponent<T>(); }
        public T GetComponentInChildren<T>() where T : class { return go.GetComponentInChildren<T>(); }
    }

    public class Transform : Component
    {
        internal Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();
        internal Vector3 local;
        internal Vector3 euler;
        public Vector3 localScale = Vector3.one;
        public Transform parent { get { return parentT; } }

        public bool IsChildOf(Transform p)
        {
            for (Transform t = this; t != null; t = t.parentT) if (t == p) return true;
            return false;
        }

        // Plain: a child keeps its offset from its parent; the parent's rotation and scale don't
        // carry over.
        public Vector3 position
        {
            get { return parentT == null ? local : parentT.position + local; }
            set { local = parentT == null ? value : value - parentT.position; }
        }

        public Quaternion rotation { get { return Quaternion.Euler(euler); } set { euler = value.eulerAngles; } }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { euler = value; } }

        /// <summary>
        /// The angles are added to the stored Euler triple, unlike Unity, which turns by them in
        /// local space, so the results can differ once more than one axis is turned.
        /// </summary>
        public void Rotate(Vector3 eulers) { eulerAngles = euler + eulers; }

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Vector3 offset = position - point;
            float rad = angle * Mathf.Deg2Rad, c = (float)Math.Cos(rad), s = (float)Math.Sin(rad);
            // The turn is only about the world axis picked by the first nonzero of axis.z, axis.y
            // and axis.x, unlike Unity, which turns about the given axis whatever its direction.
            if (axis.z != 0) offset = new Vector3(offset.x * c - offset.y * s, offset.x * s + offset.y * c, offset.z);
            else if (axis.y != 0) offset = new Vector3(offset.x * c + offset.z * s, offset.y, -offset.x * s + offset.z * c);
            else offset = new Vector3(offset.x, offset.y * c - offset.z * s, offset.y * s + offset.z * c);
            position = point + offset;
            Rotate(axis * angle);
        }

        public void SetParent(Transform newParent)
        {
            Vector3 world = position;
            if (parentT != null) parentT.children.Remove(this);
            parentT = newParent;
            if (newParent != null) newParent.children.Add(this);
            position = world;
            Host.Reparented(gameObject);
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
        internal bool awoken, started;
        public bool isActiveAndEnabled { get { return enabled && !destroyed && go.activeInHierarchy; } }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    // Returned by LoadSceneAsync once the scene is built; a coroutine that yields it goes on next frame.
    public class AsyncOperation : YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal string methodName;
        internal IEnumerator root;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        internal float resumeAt;
        internal YieldInstruction waitingFor;
        internal int lastFrame;
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartCoroutine(this, routine, null); }

        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            object[] args = value == null ? new object[0] : new[] { value };
            IEnumerator routine = (IEnumerator)Host.FindMethod(GetType(), methodName, args.Length).Invoke(this, args);
            return Host.StartCoroutine(this, routine, methodName);
        }

        public void StopCoroutine(string methodName) { Host.StopCoroutines(c => c.owner == this && c.methodName == methodName); }
        public void StopCoroutine(IEnumerator routine) { Host.StopCoroutines(c => c.owner == this && (c.root == routine || c.stack.Contains(routine))); }
        public void StopAllCoroutines() { Host.StopCoroutines(c => c.owner == this); }
    }
}
