// Stand-in for the game engine's object model (objects, game objects, components, transforms),
// so that the scripts run without the engine. Messages and the frame loop live in Host.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        string objectName;
        internal bool destroyed;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

        public static implicit operator bool(Object o) { return !IsNull(o); }

        // As in the engine, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }
        /// <summary>
        /// Equals compares references only, so a destroyed object is not Equals(null) here, whereas
        /// the engine's Equals treats a destroyed object as equal to null, as == does.
        /// </summary>
        public override bool Equals(object o) { return ReferenceEquals(this, o); }
        public override int GetHashCode() { return base.GetHashCode(); }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Host.Instantiate(original, position, rotation);
        }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t) { Host.DestroyLater(obj, t); }
        public static void DestroyImmediate(Object obj) { Host.DestroyNow(obj); }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            go.transform.root.gameObject.keepOnLoad = true;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Host.objects.Where(go => go.Live).SelectMany(go => go.components).OfType<T>().ToArray();
        }

        public static T FindObjectOfType<T>() where T : Object { return FindObjectsOfType<T>().FirstOrDefault(); }

        public static Object FindObjectOfType(Type type)
        {
            return Host.objects.Where(go => go.Live).SelectMany(go => go.components).FirstOrDefault(type.IsInstanceOfType);
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        internal bool isAsset;
        internal bool keepOnLoad;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            Host.objects.Add(this);
        }

        public Transform transform { get; }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        // In the scene (not an asset such as a registered prefab), not destroyed, and active.
        internal bool Live { get { return !destroyed && activeInHierarchy && !transform.root.gameObject.isAsset; } }

        public void SetActive(bool value)
        {
            if (active == value)
                return;
            bool was = Live;
            active = value;
            if (value && Live)
                Host.Wake(this);
            else if (!value && was)
                Host.Sleep(this);
        }

        internal void Attach(Component c)
        {
            c.owner = this;
            components.Add(c);
            if (c is MonoBehaviour b)
                Host.behaviours.Add(b);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type componentType)
        {
            Component c = (Component)Activator.CreateInstance(componentType);
            Attach(c);
            if (c is MonoBehaviour b && Live)
                Host.WakeOne(b);
            return c;
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

        // As in the engine, messages do not reach inactive objects.
        public void SendMessage(string methodName, object value = null)
        {
            if (!activeInHierarchy)
                return;
            object[] args = value == null ? new object[0] : new[] { value };
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray())
                Host.Send(b, methodName, args);
        }
    }

    public class Component : Object
    {
        internal GameObject owner;

        public GameObject gameObject { get { return owner; } }
        public Transform transform { get { return owner.transform; } }
        public override string name { get { return owner.name; } set { owner.name = value; } }
        public T GetComponent<T>() { return owner.GetComponent<T>(); }
        public void SendMessage(string methodName, object value = null) { owner.SendMessage(methodName, value); }
    }

    public class Behaviour : Component
    {
        bool on = true;

        public bool enabled
        {
            get { return on; }
            set
            {
                if (on == value)
                    return;
                on = value;
                if (this is MonoBehaviour b)
                    Host.EnabledChanged(b);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awakened;
        internal bool enabledNotified;
        internal bool started;

        public void StartCoroutine(IEnumerator routine) { Host.StartCoroutine(this, routine); }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : Attribute
    {
        /// <summary>
        /// The stub drops min and max, while the engine's RangeAttribute keeps them in public
        /// fields of those names.
        /// </summary>
        public RangeAttribute(float min, float max) { }
    }

    public sealed class Transform : Component
    {
        Transform parentTm;
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 localPos;
        Quaternion localRot = Quaternion.identity;

        internal Transform() { }

        public Vector3 localScale { get; set; } = Vector3.one;
        public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
        public Quaternion localRotation { get { return localRot; } set { localRot = value; } }

        // A child sits at its parent's position plus its local offset; rotation and scale do not move it.
        public Vector3 position
        {
            get { return parentTm == null ? localPos : parentTm.position + localPos; }
            set { localPos = parentTm == null ? value : value - parentTm.position; }
        }

        public Quaternion rotation
        {
            get { return parentTm == null ? localRot : parentTm.rotation * localRot; }
            set { localRot = parentTm == null ? value : Quaternion.Inverse(parentTm.rotation) * value; }
        }

        public Transform parent
        {
            get { return parentTm; }
            set
            {
                Vector3 worldPos = position;
                Quaternion worldRot = rotation;
                bool was = gameObject.Live;
                parentTm?.children.Remove(this);
                parentTm = value;
                value?.children.Add(this);
                position = worldPos;
                rotation = worldRot;
                if (was && !gameObject.Live)
                    Host.Sleep(gameObject);
                else if (!was && gameObject.Live)
                    Host.Wake(gameObject);
            }
        }

        internal Transform root { get { return parentTm == null ? this : parentTm.root; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        /// <summary>
        /// The stub only matches the name of a direct child and does not follow a path with '/'
        /// into grandchildren, as the engine's Transform.Find does.
        /// </summary>
        public Transform Find(string n) { return children.FirstOrDefault(c => c.name == n); }
    }
}
