// Stand-in for the engine's own part: message dispatch by name, activation order, the frame loop,
// coroutines, cloning and destruction, and the helpers a host (the example, the tests) needs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Host
    {
        sealed class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public int frame;
            public float until;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<KeyValuePair<Object, float>> pendingDestroys = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static int frameCount;

        /// <summary>One frame of the engine's loop, dt seconds of real time long.</summary>
        public static void Frame(float dt)
        {
            frameCount++;
            Time.unscaledDeltaTime = dt;
            // deltaTime is not capped here, while Unity clamps it to Time.maximumDeltaTime, so a
            // long dt moves scaled time further than Unity would.
            Time.deltaTime = dt * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.realtimeSinceStartup += dt;

            foreach (MonoBehaviour b in behaviours.ToArray())
                if (!b.started && Ready(b))
                {
                    b.started = true;
                    Send(b, "Start");
                }
            // FixedUpdate runs exactly once per frame with the frame's deltaTime, unlike Unity,
            // which runs it zero or more times on its fixed timestep.
            Dispatch("FixedUpdate");
            Dispatch("Update");
            // Any yielded value other than WaitForSeconds, such as another coroutine or
            // WaitForEndOfFrame, waits one frame here; Unity waits for that coroutine to finish or
            // for the frame's end.
            foreach (Routine r in routines.ToArray())
                if (routines.Contains(r) && (r.body.Current is WaitForSeconds ? Time.time >= r.until : frameCount > r.frame))
                    Advance(r);
            Dispatch("LateUpdate");

            foreach (KeyValuePair<Object, float> p in pendingDestroys.ToArray())
                if (p.Value <= Time.time)
                {
                    pendingDestroys.Remove(p);
                    DestroyNow(p.Key);
                }
            behaviours.RemoveAll(b => b.destroyed);
        }

        /// <summary>Clears every object and all static state, so that each run starts clean.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
                foreach (Component c in go.components)
                    c.destroyed = true;
            }
            objects.Clear();
            behaviours.Clear();
            routines.Clear();
            pendingDestroys.Clear();
            frameCount = 0;
            Time.Reset();
            // The screen is a fixed 1920×1080 here; in Unity the size comes from the window or the
            // device.
            Screen.width = 1920;
            Screen.height = 1080;
            Application.isPlaying = true;
            Application.systemLanguage = SystemLanguage.English;
            Debug.isDebugBuild = false;
            PlayerPrefs.DeleteAll();
            Resources.Clear();
            RenderTexture.TemporaryCount = 0;
            Random.Reset();
            SceneManager.Reset();
            StandIns.Reset();
        }

        /// <summary>
        /// Fills every unset public field of c that holds a GameObject, a component or an array of them
        /// with new child objects (arrays of 6), as a saved scene would. Call it while c's object is inactive.
        /// </summary>
        public static void FillSceneFields(Component c)
        {
            foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                object value = f.GetValue(c);
                Type t = f.FieldType;
                if (t.IsArray && IsSceneType(t.GetElementType()) && value == null)
                {
                    Array list = Array.CreateInstance(t.GetElementType(), 6);
                    for (int i = 0; i < list.Length; i++)
                        list.SetValue(MakeChild(c, f.Name + i, t.GetElementType()), i);
                    f.SetValue(c, list);
                }
                else if (IsSceneType(t) && !(value as Object))
                    f.SetValue(c, MakeChild(c, f.Name, t));
            }
        }

        static bool IsSceneType(Type t)
        {
            return t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t) && !t.IsAbstract;
        }

        static Object MakeChild(Component owner, string name, Type t)
        {
            GameObject go = new GameObject(name);
            go.SetActive(false);
            go.transform.parent = owner.transform;
            go.transform.localPosition = Vector3.zero;
            Object made = t == typeof(GameObject) ? go : t == typeof(Transform) ? (Object)go.transform : go.AddComponent(t);
            go.SetActive(true);
            return made;
        }

        internal static bool Allowed(MonoBehaviour b)
        {
            return Application.isPlaying || b.GetType().IsDefined(typeof(ExecuteInEditMode), true);
        }

        static bool Ready(MonoBehaviour b)
        {
            return !b.destroyed && b.awakened && b.enabled && b.gameObject.Live && Allowed(b);
        }

        static void Dispatch(string message)
        {
            foreach (MonoBehaviour b in behaviours.ToArray())
                if (b.started && Ready(b))
                    Send(b, message);
        }

        static MethodInfo Find(Type type, string name, int argCount)
        {
            string key = type.FullName + "." + name + "/" + argCount;
            if (methods.TryGetValue(key, out MethodInfo found))
                return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                         .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == argCount);
            methods[key] = found;
            return found;
        }

        /// <summary>Calls the named method of b, private ones and base classes' too, if it has one.</summary>
        internal static void Send(MonoBehaviour b, string name, params object[] args)
        {
            MethodInfo m = Find(b.GetType(), name, args.Length);
            if (m == null)
                return;
            try
            {
                m.Invoke(b, args);
            }
            catch (TargetInvocationException e)
            {
                // The exception leaves Frame and skips the rest of the frame; Unity logs an
                // exception thrown from a message and goes on with the other scripts.
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }

        internal static void WakeOne(MonoBehaviour b)
        {
            if (!Allowed(b))
                return;
            if (!b.awakened)
            {
                b.awakened = true;
                Send(b, "Awake");
            }
            if (b.enabled && !b.enabledNotified && b.gameObject.Live)
            {
                b.enabledNotified = true;
                Send(b, "OnEnable");
            }
        }

        /// <summary>go has just become active in the scene: Awake (first time) and OnEnable down its hierarchy.</summary>
        internal static void Wake(GameObject go)
        {
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToArray())
            {
                if (!go.Live)
                    return;
                if (!b.destroyed)
                    WakeOne(b);
            }
            foreach (Transform child in go.transform.children.ToArray())
                if (go.Live && child.gameObject.activeSelf)
                    Wake(child.gameObject);
        }

        /// <summary>go has just left the active scene: OnDisable down its hierarchy, coroutines stopped.</summary>
        internal static void Sleep(GameObject go)
        {
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToArray())
            {
                routines.RemoveAll(r => r.owner == b);
                if (b.enabledNotified)
                {
                    b.enabledNotified = false;
                    Send(b, "OnDisable");
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
                Sleep(child.gameObject);
        }

        internal static void EnabledChanged(MonoBehaviour b)
        {
            if (b.enabled && b.awakened && b.gameObject.Live)
                WakeOne(b);
            else if (!b.enabled && b.enabledNotified)
            {
                b.enabledNotified = false;
                Send(b, "OnDisable");
            }
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            if (!owner.gameObject.Live)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return;
            }
            Routine r = new Routine { owner = owner, body = body };
            routines.Add(r);
            Advance(r);
        }

        // Runs the coroutine to its next yield: null waits a frame, WaitForSeconds waits in scaled time.
        static void Advance(Routine r)
        {
            if (!r.body.MoveNext())
            {
                routines.Remove(r);
                return;
            }
            r.frame = frameCount;
            if (r.body.Current is WaitForSeconds w)
                r.until = Time.time + w.seconds;
        }

        internal static void DestroyLater(Object obj, float delay)
        {
            pendingDestroys.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
        }

        /// <summary>
        /// No OnDestroy is sent to any script, unlike Unity, which calls it when an awakened script
        /// or its object is destroyed.
        /// </summary>
        internal static void DestroyNow(Object obj)
        {
            if (!obj)
                return;
            if (obj is GameObject go)
            {
                if (go.Live)
                    Sleep(go);
                go.transform.parent?.children.Remove(go.transform);
                MarkDestroyed(go);
            }
            else if (obj is MonoBehaviour b)
            {
                routines.RemoveAll(r => r.owner == b);
                if (b.enabledNotified)
                {
                    b.enabledNotified = false;
                    Send(b, "OnDisable");
                }
                b.gameObject.components.Remove(b);
            }
            else if (obj is Component c)
                c.gameObject.components.Remove(c);
            obj.destroyed = true;
        }

        static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            objects.Remove(go);
            foreach (Component c in go.components)
                c.destroyed = true;
            foreach (Transform child in go.transform.children)
                MarkDestroyed(child.gameObject);
        }

        internal static void LoadScene()
        {
            foreach (GameObject go in objects.ToArray())
                if (go.transform.parent == null && !go.isAsset && !go.keepOnLoad)
                    DestroyNow(go);
        }

        /// <summary>
        /// Clones a game object with its children and components, copying public field values and
        /// pointing references into the original hierarchy at the clone's twins.
        /// </summary>
        internal static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            Component comp = original as Component;
            GameObject source = comp != null ? comp.gameObject : (GameObject)original;
            Dictionary<Object, Object> twins = new Dictionary<Object, Object>();
            GameObject clone = CloneTree(source, twins);
            clone.name = source.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in twins.ToArray())
                if (pair.Key is Component from && !(from is Transform))
                    CopyFields(from, (Component)pair.Value, twins);
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            clone.active = source.active;
            if (clone.Live)
                Wake(clone);
            return comp != null ? twins[comp] : clone;
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> twins)
        {
            GameObject clone = new GameObject(source.name);
            clone.active = false;
            twins[source] = clone;
            twins[source.transform] = clone.transform;
            clone.transform.localPosition = source.transform.localPosition;
            clone.transform.localRotation = source.transform.localRotation;
            clone.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components)
                if (!(c is Transform))
                {
                    Component twin = (Component)Activator.CreateInstance(c.GetType());
                    if (c is Behaviour cb)
                        ((Behaviour)twin).enabled = cb.enabled;
                    clone.Attach(twin);
                    twins[c] = twin;
                }
            foreach (Transform child in source.transform.children)
            {
                GameObject childClone = CloneTree(child.gameObject, twins);
                childClone.transform.parent = clone.transform;
                childClone.transform.localPosition = child.localPosition;
                childClone.active = child.gameObject.active;
            }
            return clone;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> twins)
        {
            // Only public fields are copied, and only arrays are cloned and remapped. Unity also
            // copies private [SerializeField] fields and deep-copies Lists and serializable
            // classes, remapping the references inside them.
            foreach (FieldInfo f in from.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                object value = f.GetValue(from);
                if (value is Array list)
                {
                    Array copy = (Array)list.Clone();
                    for (int i = 0; i < copy.Length; i++)
                        copy.SetValue(Twin(copy.GetValue(i), twins), i);
                    value = copy;
                }
                f.SetValue(to, Twin(value, twins));
            }
        }

        static object Twin(object value, Dictionary<Object, Object> twins)
        {
            return value is Object o && twins.TryGetValue(o, out Object twin) ? twin : value;
        }
    }
}
