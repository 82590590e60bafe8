// Stand-in of the Unity engine: objects, components and the transform hierarchy, as the game's scripts call them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public string name;

        internal virtual GameObject Owner => ((Component)this).gameObject;

        // A destroyed object compares equal to null, while its C# fields stay readable.
        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
        public static bool operator ==(Object a, Object b) => (!a && !b) || ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);

        public static T Instantiate<T>(T original) where T : Object
        {
            GameObject from = original.Owner, copy = Copy(from);
            PlayerLoop.Add(copy);
            return original is GameObject ? (T)(Object)copy : (T)(Object)copy.components[from.components.IndexOf((Component)(Object)original)];
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            T copy = Instantiate(original);
            copy.Owner.transform.position = position;
            copy.Owner.transform.rotation = rotation;
            return copy;
        }

        static GameObject Copy(GameObject from)
        {
            GameObject copy = new GameObject(from.name) { tag = from.tag, active = from.active };
            copy.transform.position = from.transform.position;
            copy.transform.rotation = from.transform.rotation;
            foreach (Component c in from.components.Skip(1))
            {
                Component k = (Component)c.MemberwiseClone();
                k.gameObject = copy;
                copy.components.Add(k);
            }
            foreach (Transform child in from.transform.children)
                Copy(child.gameObject).transform.parent = copy.transform;
            return copy;
        }

        public static void Destroy(Object o)
        {
            if (o is GameObject g) PlayerLoop.Remove(g);
        }

        public static void DontDestroyOnLoad(Object o) => o.Owner.kept = true;

        /// <summary>The components of type T on the active objects of the scene.</summary>
        public static T[] FindObjectsOfType<T>() where T : Object => PlayerLoop.roots.ToList().SelectMany(g => g.transform.GetComponentsInChildren<T>()).ToArray();
    }

    public class GameObject : Object
    {
        internal bool active = true, kept;
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public Transform transform { get; }

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
        }

        internal override GameObject Owner => this;
        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);
        public bool CompareTag(string t) => tag == t;

        public void SetActive(bool value)
        {
            active = value;
            PlayerLoop.Wake(this);
            PlayerLoop.Prune();
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (!components.Any(r.type.IsInstanceOfType)) AddComponent(r.type);
            Component c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            PlayerLoop.Wake(this);
            return c;
        }

        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
        public static GameObject[] FindGameObjectsWithTag(string tag) => PlayerLoop.All().Where(g => g.activeInHierarchy && g.tag == tag).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public bool CompareTag(string tag) => gameObject.CompareTag(tag);
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();
        public T[] GetComponentsInChildren<T>() => PlayerLoop.Tree(gameObject).Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; !(t is null); t = t.parent)
                if (t.GetComponent<T>() is T c) return c;
            return default;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        public void StartCoroutine(IEnumerator routine) => PlayerLoop.Run(this, routine);
        public void StopAllCoroutines() => PlayerLoop.Stop(this);
        public static void print(object message) => Console.WriteLine(message);
    }

    public class Transform : Component
    {
        Vector3 local;
        Transform parentTransform;
        internal float angle;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 position
        {
            get => parent is null ? local : parent.position + local;
            set => local = parent is null ? value : value - parent.position;
        }

        public Quaternion rotation { get => new Quaternion { z = angle }; set => angle = value.z; }

        // The turn about z, in degrees, counterclockwise.
        public Vector3 up => new Vector3(-MathF.Sin(angle * MathF.PI / 180), MathF.Cos(angle * MathF.PI / 180), 0);

        // Setting the parent keeps the world position, as in the engine.
        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 world = position;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = world;
            }
        }
    }
}
