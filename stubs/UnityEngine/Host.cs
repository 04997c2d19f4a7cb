// A plain stand-in for the Unity engine, not the engine: the host's side, which runs frames,
// scenes, messages, coroutines and the end-of-frame destruction.
//
// Host-facing members (the example and the tests use them; the scripts in src/ never do):
//   Host.Reset()                      a new, empty world: scene 0 loaded and active, time 0, seed fixed
//   Host.RegisterScene(i, name, b)    b builds scene i when it is loaded (Host.Boot loads scene 0)
//   Host.Boot()                       loads scene 0, as the engine does at the start
//   Host.Build(b)                     runs b as a scene builder for the active scene: Awake after b
//   Host.Prefab(name)                 an object outside every scene; children parented to it follow
//   Host.Frame(), Host.Run(seconds)   one frame of Host.FrameStep, or as many as fill the seconds
//   Host.KeyDown(k), Host.KeyUp(k), Host.Mouse(down), Host.MousePosition   input for the next frames
//   Host.Log                          where Debug.Log lines go (the console by default)
//   Host.QuitRequested                set by Application.Quit
//   Host.Objects                      the live objects of the loaded scenes
//   GameObject.AddComponent and GetComponents, Camera.WorldToScreenPoint, AudioSource.isPlaying, time,
//   lastPlayed and lastVolumeScale, Animator.GetBool and GetInteger, SceneManager.GetActiveScene,
//   Transform.parent and IsChildOf, and the parameterless constructors of the assets (Sprite, AudioClip, ...) are the
//   engine's own API that the host uses to make scenes and read them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        public static float FrameStep = 1f / 60f;
        public static Action<string> Log = Console.WriteLine;
        public static bool QuitRequested;
        public static Vector3 MousePosition;

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly Dictionary<int, Tuple<string, Action>> builders = new Dictionary<int, Tuple<string, Action>>();
        internal static readonly List<int> loaded = new List<int>();
        internal static int active;
        static int building = -1;
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Object> pending = new List<Object>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        public static IEnumerable<GameObject> Objects { get { return objects.ToArray(); } }

        public static void Reset()
        {
            objects.Clear(); builders.Clear(); loaded.Clear(); coroutines.Clear(); pending.Clear();
            loaded.Add(0); active = 0; building = -1;
            Time.Reset(); Input.Reset(); Random.Reset(); Physics.Reset();
            QuitRequested = false; Cursor.visible = true; MousePosition = Vector3.zero;
        }

        public static void RegisterScene(int buildIndex, string name, Action build)
        {
            builders[buildIndex] = Tuple.Create(name, build);
        }

        internal static string SceneName(int buildIndex)
        {
            return builders.TryGetValue(buildIndex, out var b) ? b.Item1 : "Scene" + buildIndex;
        }

        public static void Boot() { LoadScene(0); active = 0; }

        public static void Build(Action build) { Build(active, build); }

        static void Build(int scene, Action build)
        {
            int before = building;
            building = scene;
            try { build(); } finally { building = before; }
            // Awake waits until the builder returns, so fields the builder sets after AddComponent
            // are already filled when Awake runs; Unity runs Awake inside AddComponent.
            foreach (GameObject g in objects.ToArray())
                if (g.sceneIndex == scene) AwakeAll(g, false);
        }

        public static GameObject Prefab(string name)
        {
            GameObject g = new GameObject(name);
            SetScene(g, -1);
            return g;
        }

        public static void KeyDown(string key) { Input.Press(key); }
        public static void KeyUp(string key) { Input.Release(key); }
        public static void Mouse(bool down) { if (down) Input.Press("mouse0"); else Input.Release("mouse0"); }

        public static void Run(float seconds)
        {
            for (int i = 0, n = Mathf.RoundToInt(seconds / FrameStep); i < n && !QuitRequested; i++) Frame();
        }

        public static void Frame()
        {
            Time.Advance(FrameStep);
            if (Time.deltaTime > 0) Physics.Step(Time.deltaTime);
            foreach (Behaviour b in Behaviours())
                if (b.isActiveAndEnabled && b.awoken && !b.started) { b.started = true; Message(b, "Start"); }
            foreach (Behaviour b in Behaviours())
                if (b.started && b.isActiveAndEnabled) Message(b, "Update");
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.done) continue;
                if (c.owner.destroyed || !c.owner.go.activeInHierarchy) { c.done = true; continue; }
                if (c.lastFrame == Time.frameCount || c.resumeAt > Time.time) continue;
                if (c.waitingFor is Coroutine w && !w.done) continue;
                Step(c);
            }
            coroutines.RemoveAll(c => c.done);
            foreach (Behaviour b in Behaviours())
                if (b.started && b.isActiveAndEnabled) Message(b, "LateUpdate");
            foreach (Behaviour b in Behaviours())
                if (b.started && b.isActiveAndEnabled) Message(b, "OnGUI");
            Input.EndFrame();
            foreach (Object o in pending.ToArray()) DestroyNow(o);
            pending.Clear();
        }

        static List<Behaviour> Behaviours()
        {
            List<Behaviour> all = new List<Behaviour>();
            foreach (GameObject g in objects.ToArray())
                foreach (Component c in g.components)
                    if (c is Behaviour b) all.Add(b);
            return all;
        }

        // ---- objects ----

        internal static void Register(GameObject g)
        {
            g.sceneIndex = building >= 0 ? building : active;
            objects.Add(g);
        }

        internal static void Added(Component c)
        {
            if (c is Behaviour b && building < 0 && c.go.sceneIndex >= 0 && c.go.activeInHierarchy) Awake(b);
        }

        internal static void Reparented(GameObject g)
        {
            Transform p = g.transform.parentT;
            if (p != null && p.gameObject.sceneIndex != g.sceneIndex) SetScene(g, p.gameObject.sceneIndex);
        }

        static void SetScene(GameObject g, int scene)
        {
            g.sceneIndex = scene;
            objects.Remove(g);
            if (scene >= 0) objects.Add(g);
            foreach (Transform child in g.transform.children) SetScene(child.gameObject, scene);
        }

        internal static void ActiveChanged(GameObject g)
        {
            if (g.sceneIndex < 0) return;
            if (g.activeInHierarchy) { if (building < 0) AwakeAll(g, true); }
            else StopCoroutines(c => IsIn(c.owner.go, g));
        }

        static bool IsIn(GameObject g, GameObject root)
        {
            for (Transform t = g.transform; t != null; t = t.parentT) if (t.gameObject == root) return true;
            return false;
        }

        static void AwakeAll(GameObject g, bool children)
        {
            if (!g.activeInHierarchy) return;
            foreach (Component c in g.components.ToArray())
                if (c is Behaviour b && !b.awoken) Awake(b);
            if (children) foreach (Transform child in g.transform.children.ToArray()) AwakeAll(child.gameObject, true);
        }

        static void Awake(Behaviour b) { b.awoken = true; Message(b, "Awake"); }

        internal static GameObject Find(Func<GameObject, bool> match)
        {
            foreach (GameObject g in objects)
                if (g.activeInHierarchy && match(g)) return g;
            return null;
        }

        internal static GameObject Instantiate(GameObject original, Vector3? position, Quaternion? rotation)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            int before = building;
            building = active;
            GameObject copy;
            try
            {
                copy = Copy(original, null, map);
                copy.name = original.name + "(Clone)";
                foreach (KeyValuePair<Object, Object> pair in map)
                    if (pair.Key is Component from && !(from is Transform))
                        CopyFields(from, (Component)pair.Value, map);
            }
            finally { building = before; }
            if (position.HasValue) copy.transform.position = position.Value;
            if (rotation.HasValue) copy.transform.rotation = rotation.Value;
            AwakeAll(copy, true);
            return copy;
        }

        static GameObject Copy(GameObject from, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject g = new GameObject(from.name) { tag = from.tag, layer = from.layer, activeSelf = from.activeSelf };
            map[from] = g;
            map[from.transform] = g.transform;
            Transform t = g.transform;
            t.local = parent == null ? from.transform.position : from.transform.local;
            t.euler = from.transform.euler;
            t.localScale = from.transform.localScale;
            if (parent != null) { t.parentT = parent; parent.children.Add(t); }
            foreach (Component c in from.components)
                if (!(c is Transform) && !c.destroyed)
                {
                    Component n = (Component)Activator.CreateInstance(c.GetType());
                    n.go = g;
                    g.components.Add(n);
                    map[c] = n;
                }
            foreach (Transform child in from.transform.children) Copy(child.gameObject, t, map);
            return g;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            // Copies public instance fields only; Unity's Instantiate also copies private fields
            // marked SerializeField.
            for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
                    f.SetValue(to, MapValue(f.GetValue(from), map));
        }

        static object MapValue(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
            if (value is Array a)
            {
                Array n = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) n.SetValue(MapValue(a.GetValue(i), map), i);
                return n;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                IList n = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) n.Add(MapValue(item, map));
                return n;
            }
            // Any other reference, such as a dictionary or a plain class instance, is shared by
            // the original and the copy; Unity copies serializable classes by value and leaves out
            // fields it cannot serialize.
            return value;
        }

        internal static void Destroy(Object o)
        {
            if (o == null || pending.Contains(o)) return;
            pending.Add(o);
        }

        static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject g)
            {
                foreach (Transform child in g.transform.children.ToArray()) DestroyNow(child.gameObject);
                foreach (Component c in g.components) { c.destroyed = true; StopCoroutines(co => co.owner == c); }
                if (g.transform.parentT != null) g.transform.parentT.children.Remove(g.transform);
                objects.Remove(g);
            }
            else if (o is Component c)
            {
                c.go.components.Remove(c);
                StopCoroutines(co => co.owner == c);
            }
            o.destroyed = true;
        }

        // ---- messages ----

        internal static MethodInfo FindMethod(Type type, string name, int argc)
        {
            string key = type.FullName + ":" + name + ":" + argc;
            if (methods.TryGetValue(key, out MethodInfo found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == argc);
            return methods[key] = found;
        }

        // Calls a message on one behaviour; an exception is logged and ends only that message.
        internal static void Message(Behaviour b, string name, params object[] args)
        {
            MethodInfo m = FindMethod(b.GetType(), name, args.Length);
            if (m == null) return;
            try
            {
                // Any message whose method returns an IEnumerator starts as a coroutine here,
                // Update included; Unity does not run Update as a coroutine.
                if (m.Invoke(b, args) is IEnumerator routine) StartCoroutine((MonoBehaviour)b, routine, null);
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }

        // Sends a message to the enabled behaviours of an active object.
        internal static void Send(GameObject g, string name, params object[] args)
        {
            if (!g.activeInHierarchy) return;
            foreach (Component c in g.components.ToArray())
                if (c is Behaviour b && b.isActiveAndEnabled) Message(b, name, args);
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            Coroutine c = new Coroutine { owner = owner, methodName = name, root = routine };
            c.stack.Push(routine);
            coroutines.Add(c);
            Step(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            c.lastFrame = Time.frameCount;
            c.waitingFor = null;
            c.resumeAt = 0;
            while (!c.done)
            {
                if (c.stack.Count == 0) { c.done = true; break; }
                IEnumerator top = c.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); c.done = true; break; }
                if (c.done) break;
                if (!more) { c.stack.Pop(); continue; }
                object y = top.Current;
                if (y is IEnumerator nested) { c.stack.Push(nested); continue; }
                if (y is WaitForSeconds w) c.resumeAt = Time.time + w.seconds;
                else if (y is YieldInstruction i) c.waitingFor = i;
                break;
            }
        }

        internal static void StopCoroutines(Func<Coroutine, bool> match)
        {
            foreach (Coroutine c in coroutines.ToArray())
                if (!c.done && match(c)) c.done = true;
        }

        // ---- scenes ----

        internal static AsyncOperation LoadScene(int buildIndex)
        {
            if (!loaded.Contains(buildIndex)) loaded.Add(buildIndex);
            // Builds the scene at once, within the caller's frame; Unity completes
            // SceneManager.LoadScene only in the next frame.
            if (builders.TryGetValue(buildIndex, out var builder)) Build(buildIndex, builder.Item2);
            foreach (Behaviour b in Behaviours())
                if (b.isActiveAndEnabled && b is MonoBehaviour)
                {
                    if (FindMethod(b.GetType(), "OnLevelWasLoaded", 1) != null) Message(b, "OnLevelWasLoaded", buildIndex);
                    else Message(b, "OnLevelWasLoaded");
                }
            return new AsyncOperation();
        }

        internal static void UnloadScene(int buildIndex)
        {
            foreach (GameObject g in objects.ToArray())
                if (g.sceneIndex == buildIndex && g.transform.parentT == null) DestroyNow(g);
            loaded.Remove(buildIndex);
            if (active == buildIndex) active = loaded.Count > 0 ? loaded[0] : -1;
        }
    }
}
