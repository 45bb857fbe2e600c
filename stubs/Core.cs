// Stand-in for the Unity engine's object model (Unity is not on these machines): objects that equal null once
// destroyed, game objects with their components and children, and the messages the engine sends by reflection.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static implicit operator bool(Object o) => o != null;

        public override bool Equals(object o) => base.Equals(o);

        public override int GetHashCode() => base.GetHashCode();

        public static void Destroy(Object obj) => Engine.destroyQueue.Add(obj);

        public static void DontDestroyOnLoad(Object obj) => ((obj as Component)?.gameObject ?? (GameObject)obj).kept = true;

        public static T FindObjectOfType<T>() where T : Object => Engine.Scene().Select(go => go.GetComponent<T>()).FirstOrDefault(c => c != null);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return Instantiate(original, null, t => { t.position = position; t.rotation = rotation; });
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return Instantiate(original, parent, t => { });
        }

        static T Instantiate<T>(T original, Transform parent, Action<Transform> place) where T : Object
        {
            GameObject source = (original as Component)?.gameObject ?? (GameObject)(Object)original;
            var map = new Dictionary<Object, Object>();
            GameObject copy;
            Engine.building++;
            try
            {
                copy = Engine.Clone(source, parent, map);
                copy.name = source.name + "(Clone)";
                place(copy.transform);
            }
            finally
            {
                Engine.building--;
            }
            Engine.Awaken(copy);
            return (T)map[original];
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool inScene = true, kept;
        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            Attach(new Transform());
            Engine.roots.Add(this);
        }

        public bool activeSelf { get; internal set; } = true;

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public Transform transform => (Transform)components[0];

        public GameObject gameObject => this;

        /// <summary>The active scene object of that name, as Unity's GameObject.Find.</summary>
        public static GameObject Find(string name) => Engine.Scene().FirstOrDefault(go => go.name == name);

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            activeSelf = value;
            if (value) Engine.Awaken(this);
            else foreach (GameObject go in Engine.Walk(this)) foreach (var b in go.components.OfType<MonoBehaviour>()) b.routines.Clear();
        }

        public bool CompareTag(string value) => tag == value;

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);

        public T GetComponentInChildren<T>()
        {
            return Engine.Walk(this).Where(go => go.activeInHierarchy).Select(go => go.GetComponent<T>()).FirstOrDefault(c => c != null);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent need in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(need.type) == null) AddComponent(need.type);
            Component c = Attach((Component)Activator.CreateInstance(type, true));
            Engine.Awaken(this);
            return c;
        }

        internal Component Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            return c;
        }
    }

    public class Component : Object
    {
        internal bool awake, started;

        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public bool CompareTag(string value) => gameObject.CompareTag(value);

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
        internal readonly List<Engine.Routine> routines = new List<Engine.Routine>();

        /// <summary>Runs the routine to its first yield at once; the engine resumes it in later frames.</summary>
        public void StartCoroutine(IEnumerator routine)
        {
            var r = new Engine.Routine { body = routine };
            routines.Add(r);
            Engine.Step(this, r);
        }

        public void StopAllCoroutines() => routines.Clear();
    }

    /// <summary>A 2D transform: the position is kept relative to the parent, the rotation in the world.</summary>
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;
        public Vector3 localPosition;
        public Quaternion rotation = Quaternion.identity;

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 keep = position;
                if (parentTransform != null) parentTransform.children.Remove(this); else Engine.roots.Remove(gameObject);
                parentTransform = value;
                if (value != null) value.children.Add(this); else if (gameObject.inScene) Engine.roots.Add(gameObject);
                position = keep;
            }
        }

        public Transform GetChild(int index) => children[index];

        public void SetAsLastSibling()
        {
            List<Transform> siblings = parent != null ? parent.children : null;
            if (siblings != null && siblings.Remove(this)) siblings.Add(this);
        }

        public void Translate(Vector3 translation) => localPosition += translation;

        /// <summary>Turns the position about point by angle degrees; the axis' z sign gives the direction.</summary>
        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            float radians = angle * Mathf.Deg2Rad * Math.Sign(axis.z), cos = MathF.Cos(radians), sin = MathF.Sin(radians);
            Vector3 d = position - point;
            position = point + new Vector3(d.x * cos - d.y * sin, d.x * sin + d.y * cos, d.z);
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public readonly Type type;

        public RequireComponent(Type type) => this.type = type;
    }
}
