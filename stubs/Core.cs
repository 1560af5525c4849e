// Stands in for the engine's scripting API (namespace Borealis): objects, components, transforms
// and the scripts' base class. A plain stand-in written from what the game's scripts call; not the engine.
using System.Collections.Generic;

namespace Borealis
{
    /// <summary>Common base of GameObject and Component; two handles are equal when they name the same object.</summary>
    public abstract class Object
    {
        public virtual string name { get; set; }
        public abstract ulong InstanceID { get; }

        public ulong GetInstanceID()
        {
            return InstanceID;
        }

        public static bool operator ==(Object a, Object b)
        {
            if (a is null || b is null) return a is null && b is null;
            return ReferenceEquals(a, b) || a.InstanceID == b.InstanceID;
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return other is Object o && this == o;
        }

        public override int GetHashCode()
        {
            return InstanceID.GetHashCode();
        }
    }

    public class GameObject : Object
    {
        static ulong nextId = 1;
        readonly ulong id;
        internal readonly List<Component> components = new List<Component>();

        public string tag = "Untagged";
        public int layer;
        public bool activeSelf { get; set; } = true;
        public Transform transform { get; }
        public override ulong InstanceID => id;

        public GameObject() : this(nextId++, true)
        {
        }

        GameObject(ulong id, bool inScene)
        {
            this.id = id;
            name = "GameObject";
            transform = AddComponent<Transform>();
            if (inScene) Engine.objects.Add(this);
        }

        /// <summary>The handle a transform with no parent answers: InstanceID 0, not in the scene.</summary>
        internal static readonly GameObject none = new GameObject(0, false);

        /// <summary>Active itself and under active parents.</summary>
        public bool activeInHierarchy => activeSelf && (transform.Parent is null || transform.Parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (var component in components)
                if (component is T found) return found;
            return null;
        }

        public bool HasComponent<T>() where T : Component
        {
            return GetComponent<T>() is not null;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public static GameObject Find(string name)
        {
            return Engine.objects.Find(o => o.name == name);
        }

        public static GameObject[] FindObjectsWithLayerMask(int layer)
        {
            return Engine.objects.FindAll(o => o.layer == layer).ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override ulong InstanceID => gameObject is null ? 0 : gameObject.InstanceID;

        public override string name
        {
            get { return gameObject?.name; }
            set { gameObject.name = value; }
        }

        public string tag
        {
            get { return gameObject.tag; }
            set { gameObject.tag = value; }
        }

        public bool CompareTag(string value)
        {
            return gameObject.tag == value;
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;

        public virtual void Awake() { }
        public virtual void Start() { }
        public virtual void Update() { }
        public virtual void OnTriggerEnter(Collider other) { }
        public virtual void OnTriggerExit(Collider other) { }
        /// <summary>Two colliders that are not triggers began to touch.</summary>
        public virtual void OnCollisionEnter(Collider other) { }

        public static void Destroy(GameObject target)
        {
            target.activeSelf = false;
            Engine.objects.Remove(target);
        }
    }

    [System.AttributeUsage(System.AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : System.Attribute
    {
        public HeaderAttribute(string header) { }
    }

    [System.AttributeUsage(System.AttributeTargets.Field)]
    public class SerializeFieldAttribute : System.Attribute { }

    [System.AttributeUsage(System.AttributeTargets.Field)]
    public class HideInInspectorAttribute : System.Attribute { }
}
