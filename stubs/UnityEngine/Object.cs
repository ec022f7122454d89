// Stand-in for Unity's object model (Object, GameObject, Component, MonoBehaviour, Transform,
// ScriptableObject), its attributes and its small static services: only what the game's scripts
// call and what the host needs. The lifecycle and the frame live in Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }

        /// <summary>
        /// Unity's null rule: a destroyed object equals null and is false as a bool.
        /// </summary>
        internal virtual bool Destroyed { get; set; }

        private static bool IsNull(Object o) => ReferenceEquals(o, null) || o.Destroyed;

        public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);

        public override bool Equals(object other) => base.Equals(other);
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => $"{name} ({GetType().FullName})";

        /// <summary>
        /// Deferred to the end of the frame.
        /// </summary>
        public static void Destroy(Object obj) => Engine.Destroy((GameObject)obj);

        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).Kept = true;

        /// <summary>
        /// An active copy at the position, with copies of the original's components.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var source = (GameObject)(Object)original;
            var copy = new GameObject(source.name + "(Clone)") { layer = source.layer };
            copy.SetActive(false);
            foreach (var component in source.Components.Skip(1))
                copy.Attach(component.Copy());
            copy.transform.position = position;
            copy.transform.localScale = source.transform.localScale;
            copy.SetActive(true);
            return (T)(Object)copy;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> Components = new List<Component>();
        internal bool Kept;
        private bool _activeSelf = true;

        public int layer { get; set; }
        public Transform transform { get; }
        public bool activeSelf => _activeSelf;
        public bool activeInHierarchy => _activeSelf && !Destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            Engine.Objects.Add(this);
        }

        public void SetActive(bool value)
        {
            var wasActive = activeInHierarchy;
            _activeSelf = value;
            if (wasActive != activeInHierarchy)
                Engine.Activate(this, value);
        }

        public T AddComponent<T>() where T : Component, new() => (T)Attach(new T());

        internal Component Attach(Component component)
        {
            component.gameObject = this;
            Components.Add(component);
            if (activeInHierarchy && component is MonoBehaviour behaviour)
                Engine.Enable(behaviour);
            return component;
        }

        public T GetComponent<T>() => Components.OfType<T>().FirstOrDefault();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        internal override bool Destroyed => gameObject.Destroyed;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal virtual Component Copy() => (Component)MemberwiseClone();
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool Awoken;
        internal bool Started;

        public static void print(object message) => Debug.Log(message);

        /// <summary>
        /// Runs to the first yield now, then one step a frame while this behaviour's object is
        /// active.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);

        internal override Component Copy()
        {
            var copy = (MonoBehaviour)base.Copy();
            copy.Awoken = copy.Started = false;
            return copy;
        }
    }

    public class Transform : Component
    {
        private readonly List<Transform> _children = new List<Transform>();
        private Vector3 _position;

        public Transform parent { get; private set; }
        public Vector3 localScale { get; set; } = Vector3.one;

        /// <summary>
        /// World position; children move with their parent.
        /// </summary>
        public Vector3 position
        {
            get => _position;
            set
            {
                var delta = value - _position;
                _position = value;
                foreach (var child in _children)
                    child.position += delta;
            }
        }

        public int childCount => _children.Count;

        public Transform GetChild(int index) => _children[index];

        public void SetParent(Transform newParent)
        {
            parent?._children.Remove(this);
            parent = newParent;
            newParent?._children.Add(this);
        }

        /// <summary>
        /// Nothing here rotates, so directions stay as they are.
        /// </summary>
        public Vector3 TransformDirection(Vector3 direction) => direction;
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new()
        {
            var instance = new T { name = typeof(T).Name };
            Engine.Send(instance, "OnEnable");
            return instance;
        }
    }

    public static class Application
    {
        public static event Action quitting;

        /// <summary>
        /// Tells the host to end.
        /// </summary>
        public static void Quit() => quitting?.Invoke();
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);

        public static void DrawRay(Vector3 start, Vector3 direction, Color color)
        {
        }
    }

    /// <summary>
    /// Editor drawing: nothing shows it here.
    /// </summary>
    public static class Gizmos
    {
        public static Color color { get; set; }

        public static void DrawLine(Vector3 from, Vector3 to)
        {
        }
    }

    public static class LayerMask
    {
        /// <summary>
        /// The project's layers by index, filled by the host.
        /// </summary>
        public static readonly List<string> LayerNames = new List<string>();

        public static int NameToLayer(string layerName) => LayerNames.IndexOf(layerName);
    }

    public class SerializeField : Attribute
    {
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }

    public class CreateAssetMenuAttribute : Attribute
    {
        public string fileName { get; set; }
        public string menuName { get; set; }
    }
}
