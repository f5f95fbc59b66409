// Stand-in for the Unity engine: objects, components, behaviours and the transform hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        // A destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public override bool Equals(object other) { return other is Object o ? this == o : other == null && destroyed; }

        public override int GetHashCode() { return base.GetHashCode(); }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            // Only a GameObject can be copied here: the cast throws for a component, which Unity
            // would copy together with its object.
            GameObject copy = ((GameObject)original).Clone(null);
            copy.name = original.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (GameObject go in copy.Hierarchy().Where(o => o.activeInHierarchy).ToList())
                foreach (MonoBehaviour behaviour in go.components.OfType<MonoBehaviour>().ToList()) behaviour.Send("Awake");
            return copy;
        }

        /// <summary>
        /// The cast means this takes only GameObjects; Unity's Destroy can also remove a single
        /// component.
        /// </summary>
        public static void Destroy(Object obj, float t = 0f) { World.Destroy((GameObject)obj, t); }

        public static void DontDestroyOnLoad(Object obj) { ((GameObject)obj).kept = true; }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return World.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToArray();
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, kept;

        public string tag = "Untagged";
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            World.objects.Add(this);
        }

        public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value) { active = value; }

        /// <summary>
        /// Matches the exact name only; Unity's Find also accepts a path with slashes.
        /// </summary>
        public static GameObject Find(string name) { return World.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy); }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            if (component is MonoBehaviour behaviour && activeInHierarchy) behaviour.Send("Awake");
            return component;
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

        // Like Unity's default, inactive objects are skipped.
        public T[] GetComponentsInChildren<T>()
        {
            return Hierarchy().Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToArray();
        }

        public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }

        internal IEnumerable<GameObject> Hierarchy()
        {
            return new[] { this }.Concat(transform.children.SelectMany(c => c.gameObject.Hierarchy()));
        }

        // Copies this object, its components (field values) and its children into the running scene.
        internal GameObject Clone(Transform parent)
        {
            GameObject copy = new GameObject(name) { tag = tag, active = active };
            copy.transform.position = transform.position;
            copy.transform.rotation = transform.rotation;
            copy.transform.localScale = transform.localScale;
            copy.transform.parent = parent;
            foreach (Component component in components.Skip(1))
            {
                Component c = component.Copy();
                c.gameObject = copy;
                copy.components.Add(c);
            }
            foreach (Transform child in transform.children) child.gameObject.Clone(copy.transform);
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

        public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }

        /// <summary>
        /// This is a shallow copy, so lists are shared with the original and references into the
        /// copied hierarchy still point at the original. Unity's Instantiate copies serialized
        /// lists and remaps such references to the copy.
        /// </summary>
        internal virtual Component Copy() { return (Component)MemberwiseClone(); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        internal bool started;

        public void StartCoroutine(IEnumerator routine) { World.StartCoroutine(this, routine); }

        internal override Component Copy()
        {
            MonoBehaviour copy = (MonoBehaviour)base.Copy();
            copy.started = false;
            return copy;
        }

        // Calls the message by name, private or public, as Unity does.
        internal void Send(string message, params object[] args)
        {
            if (!messages.TryGetValue((GetType(), message), out MethodInfo method))
                messages[(GetType(), message)] = method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : args, null);
        }
    }

    // position is the world position; children keep their offset and move with their parent.
    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;
        Vector3 worldPosition;

        /// <summary>
        /// Rotation and scale are plain fields. Turning or scaling a parent leaves its children's
        /// positions and rotations alone, unlike Unity.
        /// </summary>
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1f, 1f, 1f);

        public Vector3 position { get { return worldPosition; } set { Move(value - worldPosition); } }

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        void Move(Vector3 delta)
        {
            worldPosition = worldPosition + delta;
            foreach (Transform child in children) child.Move(delta);
        }

        public void Translate(Vector3 translation) { position = position + rotation * translation; }

        public void Rotate(Vector3 eulers) { rotation = rotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z); }

        public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
    }
}
