// Stand-in for the Unity engine: the player loop and the few hooks that the host calls
// (register and load a scene, step a frame, a fresh start for tests).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        internal static string pendingLevel;
        internal static bool quit;

        /// <summary>True once Application.Quit was called.</summary>
        public static bool QuitRequested { get { return quit; } }
        public static string LoadedLevel { get; private set; }

        public static void AddScene(string name, Action build) { scenes[name] = build; }

        /// <summary>A fresh start: no objects, time 0, the same random seed, no input, empty preferences.</summary>
        public static void Reset(string prefsPath)
        {
            foreach (GameObject go in objects) go.destroyed = true;
            objects.Clear(); coroutines.Clear(); destroys.Clear(); touching.Clear();
            pendingLevel = null; quit = false; LoadedLevel = null;
            Time.fixedTime = 0;
            Random.InitState(1);
            Input.Clear();
            GUI.BeginFrame();
            PlayerPrefs.path = prefsPath;
            if (System.IO.File.Exists(prefsPath)) System.IO.File.Delete(prefsPath);
        }

        /// <summary>Removes every object not kept by DontDestroyOnLoad and builds the named scene.</summary>
        public static void LoadLevel(string name)
        {
            pendingLevel = null;
            foreach (GameObject go in objects.ToArray())
                if (!go.transform.root.gameObject.keep) Remove(go);
            LoadedLevel = name;
            Debug.Log("scene: " + name);
            scenes[name]();
        }

        /// <summary>One frame of 1/60 s.</summary>
        public static void Step()
        {
            Time.fixedTime += Time.deltaTime;
            // Behaviours made during a Start get their own Start in the same frame.
            List<MonoBehaviour> fresh;
            while ((fresh = Behaviours().FindAll(b => !b.started)).Count > 0)
                foreach (MonoBehaviour b in fresh) { b.started = true; Send(b, "Start"); }
            Physics();
            // This loop sends no FixedUpdate or LateUpdate, unlike Unity.
            foreach (MonoBehaviour b in Behaviours())
                if (b.started) Send(b, "Update");
            RunCoroutines();
            foreach (GameObject go in objects.ToArray())
                foreach (Component c in go.components.ToArray())
                    if (c is Animator && !c.destroyed) ((Animator)c).Step();
            GUI.BeginFrame();
            foreach (MonoBehaviour b in Behaviours())
                if (b.started) Send(b, "OnGUI");
            EndOfFrame();
        }

        static List<MonoBehaviour> Behaviours()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject go in objects.ToArray())
                foreach (Component c in go.components.ToArray())
                    if (c is MonoBehaviour) list.Add((MonoBehaviour)c);
            return list;
        }

        static bool Live(Component c) { return !c.destroyed && !c.gameObject.destroyed && !c.marked && !c.gameObject.marked; }

        static void Send(MonoBehaviour b, string message, params object[] args)
        {
            if (Live(b) && b.enabled) Call(b, message, args);
        }

        /// <summary>Calls a message by name, private or public; an exception is logged and the frame goes on.</summary>
        static void Call(MonoBehaviour b, string message, params object[] args)
        {
            MethodInfo m = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null) return;
            try { m.Invoke(b, m.GetParameters().Length == 0 ? null : args); }
            catch (TargetInvocationException e) { Debug.Log(e.InnerException.GetType().Name + ": " + e.InnerException.Message + " in " + b.GetType().Name + "." + message + " of " + b.name); }
        }

        internal static void SendMessage(GameObject go, string message, params object[] args)
        {
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour && ((MonoBehaviour)c).started) Send((MonoBehaviour)c, message, args);
        }

        internal static IEnumerable<Collider> Colliders()
        {
            foreach (GameObject go in objects)
                if (!go.destroyed)
                    foreach (Component c in go.components)
                        if (c is Collider && !c.destroyed && ((Collider)c).enabled) yield return (Collider)c;
        }

        static void Physics()
        {
            float dt = Time.deltaTime;
            foreach (GameObject go in objects.ToArray())
                foreach (Component c in go.components.ToArray())
                {
                    if (c.destroyed) continue;
                    if (c is NavMeshAgent) ((NavMeshAgent)c).Step(dt);
                    if (c is Rigidbody) ((Rigidbody)c).Step(dt);
                }
            // Triggers: two enabled colliders of different roots that begin to overlap, at least one
            // of them with a Rigidbody on its object or a parent.
            List<Collider> all = new List<Collider>(Colliders());
            List<bool> body = all.ConvertAll(c => HasRigidbody(c.transform));
            List<Vector3> at = all.ConvertAll(c => c.transform.position);
            List<Transform> roots = all.ConvertAll(c => c.transform.root);
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            List<(Collider, Collider)> began = new List<(Collider, Collider)>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    // Any two overlapping spheres count, since these colliders have no isTrigger
                    // flag, unlike Unity, which needs one of the pair to be a trigger. Nothing is
                    // pushed apart, and no OnTriggerStay or OnTriggerExit is sent.
                    if (ReferenceEquals(roots[i], roots[j]) || !(body[i] || body[j])) continue;
                    float r = all[i].radius + all[j].radius;
                    if ((at[i] - at[j]).sqrMagnitude >= r * r) continue;
                    now.Add((all[i], all[j]));
                    if (!touching.Contains((all[i], all[j]))) began.Add((all[i], all[j]));
                }
            touching = now;
            foreach ((Collider a, Collider b) in began)
            {
                SendMessage(a.gameObject, "OnTriggerEnter", b);
                SendMessage(b.gameObject, "OnTriggerEnter", a);
            }
        }

        static bool HasRigidbody(Transform t)
        {
            for (; t != null; t = t.parent)
                if (t.GetComponent<Rigidbody>() != null) return true;
            return false;
        }

        static void RunCoroutines()
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (!Live(c.owner)) { coroutines.Remove(c); continue; }
                if (c.resumeAt > Time.fixedTime + 1e-4f) continue;
                bool more;
                try { more = c.routine.MoveNext(); }
                catch (Exception e) { Debug.Log(e.GetType().Name + ": " + e.Message); more = false; }
                if (!more) { coroutines.Remove(c); continue; }
                // Any yield other than WaitForSeconds, including a nested coroutine, resumes next
                // frame, while Unity waits for a nested coroutine to finish.
                WaitForSeconds w = c.routine.Current as WaitForSeconds;
                c.resumeAt = Time.fixedTime + (w == null ? Time.deltaTime : w.seconds);
            }
        }

        internal static void ScheduleDestroy(Object obj, float at) { destroys.Add(new KeyValuePair<Object, float>(obj, at)); }

        static void EndOfFrame()
        {
            foreach (KeyValuePair<Object, float> d in destroys.ToArray())
            {
                if (d.Value > Time.fixedTime + 1e-4f) continue;
                destroys.Remove(d);
                if (d.Key.destroyed) continue;
                if (d.Key is GameObject) Remove((GameObject)d.Key);
                else if (d.Key is Transform) Remove(((Transform)d.Key).gameObject);
                else
                {
                    Component c = (Component)d.Key;
                    c.destroyed = true;
                    c.gameObject.components.Remove(c);
                }
            }
            if (pendingLevel != null) LoadLevel(pendingLevel);
        }

        static void Remove(GameObject go)
        {
            if (go.destroyed) return;
            foreach (Transform child in go.transform.children.ToArray()) Remove(child.gameObject);
            if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
            // OnDestroy goes to the started behaviours of the object as it goes.
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour && ((MonoBehaviour)c).started && !c.destroyed) Call((MonoBehaviour)c, "OnDestroy");
            // No OnDisable is sent before OnDestroy here, unlike Unity.
            go.destroyed = true;
            foreach (Component c in go.components) c.destroyed = true;
            objects.Remove(go);
        }

        /// <summary>
        /// Instantiate: a copy of the whole hierarchy named "X(Clone)", with no parent and the same
        /// world pose. Each component is a new instance; references into the copied hierarchy are
        /// pointed at the copy.
        /// </summary>
        internal static GameObject Copy(GameObject original)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject root = CopyTree(original, null, map);
            root.name = original.name + "(Clone)";
            root.transform.localPosition = original.transform.position;
            root.transform.localRotation = original.transform.rotation;
            foreach (KeyValuePair<Object, Object> kv in map)
                if (kv.Value is Component && !(kv.Value is Transform)) Remap(kv.Value, map);
            return root;
        }

        static GameObject CopyTree(GameObject original, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(original.name) { tag = original.tag, layer = original.layer };
            map[original] = go;
            map[original.transform] = go.transform;
            go.transform.parent = parent;
            go.transform.localPosition = original.transform.localPosition;
            go.transform.localRotation = original.transform.localRotation;
            foreach (Component c in original.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component copy = c.CopyState();
                copy.destroyed = false;
                copy.marked = false;
                if (copy is MonoBehaviour) ((MonoBehaviour)copy).started = false;
                go.AddComponent(copy);
                map[c] = copy;
            }
            foreach (Transform child in original.transform.children)
                if (!child.destroyed) CopyTree(child.gameObject, go.transform, map);
            return go;
        }

        static void Remap(Object copy, Dictionary<Object, Object> map)
        {
            BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | (copy is MonoBehaviour ? 0 : BindingFlags.NonPublic);
            for (Type t = copy.GetType(); t != null && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(flags | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(copy);
                    Object o = v as Object;
                    if (o != null && map.ContainsKey(o)) f.SetValue(copy, map[o]);
                    else if (v is Object[])
                    {
                        Object[] arr = (Object[])((Object[])v).Clone();
                        for (int i = 0; i < arr.Length; i++)
                            if (arr[i] != null && map.ContainsKey(arr[i])) arr[i] = map[arr[i]];
                        f.SetValue(copy, arr);
                    }
                }
        }
    }
}
