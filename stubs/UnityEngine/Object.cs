// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour, MonoBehaviour):
// only the members the game calls, behaving as Unity does for them. EngineLoop drives the messages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool m_destroyed;

        public virtual string name { get; set; }

        /// <summary>
        /// Builds a live copy of a prefab loaded through Resources.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            // Anything but a prefab from Resources.Load throws here, where Unity's Instantiate
            // clones any object, scene objects and components included.
            GameObject prefab = original as GameObject;
            if (ReferenceEquals(prefab, null) || prefab.m_prefabLines == null)
            {
                throw new NotSupportedException("The engine stand-in instantiates prefabs only");
            }
            return (T)(Object)Resources.Build(prefab);
        }

        /// <summary>
        /// Destroys the object at the end of the frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (!ReferenceEquals(obj, null))
            {
                EngineLoop.s_pendingDestroys.Add(obj);
            }
        }

        /// <summary>
        /// There are no scene loads here, so every object already lives on.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
        }

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.m_destroyed;
            bool bNull = ReferenceEquals(b, null) || b.m_destroyed;
            if (aNull || bNull)
            {
                return aNull && bNull;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return other is Object && this == (Object)other;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> m_components = new List<Component>();
        internal bool m_activeSelf = true;
        internal string[] m_prefabLines;

        public Transform transform { get; internal set; }

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, true)
        {
        }

        internal GameObject(string _name, bool _live)
        {
            name = _name;
            transform = new Transform();
            transform.m_gameObject = this;
            m_components.Add(transform);
            if (_live)
            {
                EngineLoop.s_objects.Add(this);
            }
        }

        public GameObject gameObject { get { return this; } }

        public bool activeSelf { get { return m_activeSelf; } }

        public bool activeInHierarchy
        {
            get
            {
                if (!m_activeSelf || m_destroyed || m_prefabLines != null)
                    return false;
                return ReferenceEquals(transform.parent, null) || transform.parent.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (m_activeSelf != value)
            {
                m_activeSelf = value;
                EngineLoop.Sync(this);
            }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            foreach (RequireComponent require in componentType.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (GetComponent(require.m_type) == null)
                    AddComponent(require.m_type);
            }

            Component component = (Component)Activator.CreateInstance(componentType, true);
            component.m_gameObject = this;
            if (component is Transform)
            {
                // A RectTransform takes the place of the plain Transform, keeping its place in the hierarchy.
                ((Transform)component).TakePlaceOf(transform);
                m_components[0] = component;
                transform = (Transform)component;
                return component;
            }
            m_components.Add(component);
            EngineLoop.Sync(this);
            return component;
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            return m_components.FirstOrDefault(c => type.IsInstanceOfType(c));
        }

        public T[] GetComponents<T>()
        {
            return m_components.OfType<T>().ToArray();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            return GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> found = new List<T>();
            CollectInChildren(found, includeInactive);
            return found.ToArray();
        }

        private void CollectInChildren<T>(List<T> _found, bool _includeInactive)
        {
            if (!_includeInactive && !activeInHierarchy)
                return;
            _found.AddRange(m_components.OfType<T>());
            foreach (Transform child in transform.m_children)
            {
                child.gameObject.CollectInChildren(_found, _includeInactive);
            }
        }

        public T GetComponentInParent<T>()
        {
            // Every parent is searched whether it is active or not; Unity's GetComponentInParent
            // without includeInactive skips components on inactive objects.
            for (Transform t = transform; !ReferenceEquals(t, null); t = t.parent)
            {
                T found = t.gameObject.GetComponent<T>();
                if (found != null)
                    return found;
            }
            return default(T);
        }

        /// <summary>
        /// Calls the named method on every MonoBehaviour of this object, passing value when it takes one.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            // A method name that no behaviour has is silently ignored here, where Unity by default
            // logs an error that the message has no receiver.
            foreach (MonoBehaviour behaviour in m_components.OfType<MonoBehaviour>().ToList())
            {
                EngineLoop.Send(behaviour, methodName, value);
            }
        }
    }

    public class Component : Object
    {
        internal GameObject m_gameObject;

        public GameObject gameObject { get { return m_gameObject; } }

        public Transform transform { get { return m_gameObject.transform; } }

        public override string name { get { return m_gameObject.name; } set { m_gameObject.name = value; } }

        public T GetComponent<T>() { return m_gameObject.GetComponent<T>(); }

        public Component GetComponent(Type type) { return m_gameObject.GetComponent(type); }

        public T[] GetComponents<T>() { return m_gameObject.GetComponents<T>(); }

        public T GetComponentInChildren<T>(bool includeInactive = false) { return m_gameObject.GetComponentInChildren<T>(includeInactive); }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return m_gameObject.GetComponentsInChildren<T>(includeInactive); }

        public T GetComponentInParent<T>() { return m_gameObject.GetComponentInParent<T>(); }

        public void SendMessage(string methodName, object value = null) { m_gameObject.SendMessage(methodName, value); }
    }

    public class Behaviour : Component
    {
        private bool m_enabled = true;

        public bool enabled
        {
            get { return m_enabled; }
            set
            {
                if (m_enabled != value)
                {
                    m_enabled = value;
                    EngineLoop.Sync(m_gameObject);
                }
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool m_awoken;
        internal bool m_live;
        internal bool m_started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine(this, routine);
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + gameObject.name + "' is inactive!");
                coroutine.m_done = true;
                return coroutine;
            }
            EngineLoop.s_coroutines.Add(coroutine);
            coroutine.Advance();
            return coroutine;
        }
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform m_parent;
        internal readonly List<Transform> m_children = new List<Transform>();

        public Vector3 localPosition { get; set; }

        public Vector3 position
        {
            // Positions only add up along the parents; Unity also applies each parent's rotation
            // and scale, which this stub does not model.
            get { return ReferenceEquals(m_parent, null) ? localPosition : m_parent.position + localPosition; }
            set { localPosition = ReferenceEquals(m_parent, null) ? value : value - m_parent.position; }
        }

        public Transform parent
        {
            get { return m_parent; }
            set { SetParent(value, true); }
        }

        public int childCount { get { return m_children.Count; } }

        public void SetParent(Transform newParent, bool worldPositionStays = true)
        {
            Vector3 world = position;
            if (!ReferenceEquals(m_parent, null))
                m_parent.m_children.Remove(this);
            m_parent = newParent;
            if (!ReferenceEquals(newParent, null))
                newParent.m_children.Add(this);
            if (worldPositionStays)
                position = world;
            EngineLoop.Sync(gameObject);
        }

        public Transform GetChild(int index)
        {
            return m_children[index];
        }

        public Transform Find(string name)
        {
            // Only direct children are matched, by exact name; Unity's Find also takes a path such
            // as "a/b" to reach deeper children.
            return m_children.FirstOrDefault(c => c.gameObject.name == name);
        }

        public Transform FindChild(string name)
        {
            return Find(name);
        }

        public IEnumerator GetEnumerator()
        {
            return m_children.ToList().GetEnumerator();
        }

        internal void TakePlaceOf(Transform _old)
        {
            m_parent = _old.m_parent;
            localPosition = _old.localPosition;
            if (!ReferenceEquals(m_parent, null))
                m_parent.m_children[m_parent.m_children.IndexOf(_old)] = this;
            m_children.AddRange(_old.m_children);
            foreach (Transform child in m_children)
                child.m_parent = this;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition
        {
            get { return new Vector2(localPosition.x, localPosition.y); }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }
    }

    public class Animator : Behaviour
    {
        /// <summary>
        /// Only the speed value is kept; no animation runs in this stub.
        /// </summary>
        public float speed { get; set; } = 1f;
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            // Only the constructor runs here; Unity's CreateInstance also calls Awake and OnEnable
            // on the new object.
            return (T)Activator.CreateInstance(typeof(T), true);
        }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public class Texture2D : Object
    {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public class RequireComponent : Attribute
    {
        internal Type m_type;

        public RequireComponent(Type requiredComponent)
        {
            m_type = requiredComponent;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }
}
