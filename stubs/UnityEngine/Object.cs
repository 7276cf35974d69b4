// Stand-in for the game engine (Unity): the object model. GameObjects with a Transform tree,
// components, activation and the engine's null semantics; the life cycle itself runs in
// StandIn.Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using StandIn;

namespace UnityEngine
{
    /// <summary>
    /// Base of everything the engine owns. A destroyed object compares equal to null and tests
    /// false, as in the engine.
    /// </summary>
    public class Object
    {
        internal bool m_destroyed;
        string m_name;

        public virtual string name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        internal static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o.m_destroyed;
        }

        public static implicit operator bool(Object o)
        {
            return !IsNull(o);
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = IsNull(a), bNull = IsNull(b);
            if (aNull || bNull)
                return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return other is Object o ? this == o : other == null && IsNull(this);
        }

        public override int GetHashCode()
        {
            return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        }

        public override string ToString()
        {
            return name;
        }

        /// <summary>
        /// The first component of type T on an object active in the hierarchy.
        /// </summary>
        public static T FindObjectOfType<T>() where T : Object
        {
            return Engine.FindObjectOfType<T>();
        }

        public static void Destroy(Object obj)
        {
            Engine.Destroy(obj);
        }
    }

    public enum SendMessageOptions
    {
        RequireReceiver,
        DontRequireReceiver
    }

    /// <summary>
    /// An object in the scene: a name, a layer, a Transform and its components.
    /// </summary>
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_components = new List<Component>();
        bool m_activeSelf = true;

        public int layer;

        public Transform transform { get; internal set; }

        public GameObject gameObject
        {
            get { return this; }
        }

        public GameObject() : this("New Game Object")
        {
        }

        /// <summary>
        /// Passing typeof(RectTransform) among the components makes it a UI object, whose transform
        /// is a RectTransform.
        /// </summary>
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            bool rect = Array.IndexOf(components, typeof(RectTransform)) >= 0;
            transform = rect ? new RectTransform() : new Transform();
            transform.m_gameObject = this;
            Engine.AddRoot(this);
            foreach (Type type in components)
            {
                if (!typeof(Transform).IsAssignableFrom(type))
                    AddComponent(type);
            }
        }

        public bool activeSelf
        {
            get { return m_activeSelf; }
        }

        public bool activeInHierarchy
        {
            get
            {
                if (m_destroyed || !m_activeSelf)
                    return false;
                Transform parent = transform.parent;
                return ReferenceEquals(parent, null) || parent.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (m_activeSelf == value || m_destroyed)
                return;
            bool before = activeInHierarchy;
            m_activeSelf = value;
            bool after = activeInHierarchy;
            if (before != after)
                Engine.HierarchyActiveChanged(this, after);
        }

        public T GetComponent<T>()
        {
            if (transform is T t)
                return t;
            foreach (Component c in m_components)
            {
                if (c is T found)
                    return found;
            }
            return default(T);
        }

        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            foreach (Component c in m_components)
            {
                if (c is T found)
                    list.Add(found);
            }
            return list.ToArray();
        }

        /// <summary>
        /// Depth first from this object; only objects active in the hierarchy unless asked.
        /// </summary>
        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            if (!includeInactive && !activeInHierarchy)
                return default(T);
            T own = GetComponent<T>();
            if (own != null)
                return own;
            foreach (Transform child in transform.m_children)
            {
                T found = child.gameObject.GetComponentInChildren<T>(includeInactive);
                if (found != null)
                    return found;
            }
            return default(T);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        /// <summary>
        /// Adding a UI component turns the transform into a RectTransform, as the engine does. On an
        /// active object outside scene loading, Awake and OnEnable run at once.
        /// </summary>
        public Component AddComponent(Type type)
        {
            bool needsRect = type == typeof(RectTransform) || typeof(UI.Graphic).IsAssignableFrom(type)
                || typeof(UI.Selectable).IsAssignableFrom(type) || typeof(UI.ScrollRect).IsAssignableFrom(type);
            if (needsRect && !(transform is RectTransform))
                transform = transform.ReplaceWith(new RectTransform());
            if (typeof(Transform).IsAssignableFrom(type))
                return transform;

            Component component = (Component)Activator.CreateInstance(type, true);
            component.m_gameObject = this;
            m_components.Add(component);
            Engine.ComponentAdded(component);
            return component;
        }

        public static GameObject Find(string name)
        {
            return Engine.Find(name);
        }

        public void SendMessage(string methodName)
        {
            SendMessage(methodName, SendMessageOptions.RequireReceiver);
        }

        /// <summary>
        /// Calls the method on every script of this object, private ones too. Inactive objects get
        /// no messages; a missing receiver is logged, not thrown.
        /// </summary>
        public void SendMessage(string methodName, SendMessageOptions options)
        {
            if (!activeInHierarchy)
                return;
            bool received = false;
            foreach (Component c in m_components.ToArray())
            {
                if (c is MonoBehaviour mb && Engine.CallMessage(mb, methodName))
                    received = true;
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver on " + name);
        }
    }

    /// <summary>
    /// A part of a GameObject.
    /// </summary>
    public class Component : Object
    {
        internal GameObject m_gameObject;

        public GameObject gameObject
        {
            get { return m_gameObject; }
        }

        public Transform transform
        {
            get { return m_gameObject.transform; }
        }

        public override string name
        {
            get { return m_gameObject.name; }
            set { m_gameObject.name = value; }
        }

        public T GetComponent<T>()
        {
            return m_gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            return m_gameObject.GetComponentInChildren<T>(includeInactive);
        }

        public void SendMessage(string methodName)
        {
            m_gameObject.SendMessage(methodName);
        }

        public void SendMessage(string methodName, SendMessageOptions options)
        {
            m_gameObject.SendMessage(methodName, options);
        }
    }

    /// <summary>
    /// A component that can be switched on and off; scripts get OnEnable and OnDisable for it.
    /// </summary>
    public class Behaviour : Component
    {
        bool m_enabled = true;

        public bool enabled
        {
            get { return m_enabled; }
            set
            {
                if (m_enabled == value)
                    return;
                m_enabled = value;
                if (this is MonoBehaviour mb)
                    Engine.EnabledChanged(mb);
            }
        }
    }

    /// <summary>
    /// Position in a tree of objects. World positions add up the parents' local positions;
    /// rotation and scale do not move children in this stand-in.
    /// </summary>
    public class Transform : Component, IEnumerable
    {
        internal Transform m_parent;
        internal readonly List<Transform> m_children = new List<Transform>();
        Vector3 m_eulerAngles;

        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get { return m_parent; }
            set { SetParent(value); }
        }

        public void SetParent(Transform newParent)
        {
            if (ReferenceEquals(m_parent, newParent))
                return;
            bool before = gameObject.activeInHierarchy;
            if (!ReferenceEquals(m_parent, null))
                m_parent.m_children.Remove(this);
            else
                Engine.RemoveRoot(gameObject);
            m_parent = newParent;
            if (!ReferenceEquals(newParent, null))
                newParent.m_children.Add(this);
            else
                Engine.AddRoot(gameObject);
            bool after = gameObject.activeInHierarchy;
            if (before != after)
                Engine.HierarchyActiveChanged(gameObject, after);
        }

        public Vector3 position
        {
            get { return ReferenceEquals(m_parent, null) ? localPosition : m_parent.position + localPosition; }
            set { localPosition = ReferenceEquals(m_parent, null) ? value : value - m_parent.position; }
        }

        /// <summary>
        /// Angles read back in 0..360, as the engine reports them.
        /// </summary>
        public Vector3 localEulerAngles
        {
            get { return new Vector3(Wrap(m_eulerAngles.x), Wrap(m_eulerAngles.y), Wrap(m_eulerAngles.z)); }
            set { m_eulerAngles = value; }
        }

        static float Wrap(float angle)
        {
            angle %= 360f;
            return angle < 0 ? angle + 360f : angle;
        }

        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            m_eulerAngles += new Vector3(xAngle, yAngle, zAngle);
        }

        public void Translate(Vector3 translation)
        {
            localPosition += translation;
        }

        public int childCount
        {
            get { return m_children.Count; }
        }

        public Transform GetChild(int index)
        {
            return m_children[index];
        }

        public void SetAsFirstSibling()
        {
            if (ReferenceEquals(m_parent, null))
                return;
            m_parent.m_children.Remove(this);
            m_parent.m_children.Insert(0, this);
        }

        public void SetAsLastSibling()
        {
            if (ReferenceEquals(m_parent, null))
                return;
            m_parent.m_children.Remove(this);
            m_parent.m_children.Add(this);
        }

        public IEnumerator GetEnumerator()
        {
            return m_children.ToArray().GetEnumerator();
        }

        /// <summary>
        /// Moves tree links and position onto a new transform (plain to RectTransform).
        /// </summary>
        internal Transform ReplaceWith(Transform other)
        {
            other.m_gameObject = m_gameObject;
            other.m_parent = m_parent;
            other.localPosition = localPosition;
            other.localScale = localScale;
            other.m_eulerAngles = m_eulerAngles;
            if (!ReferenceEquals(m_parent, null))
                m_parent.m_children[m_parent.m_children.IndexOf(this)] = other;
            foreach (Transform child in m_children)
            {
                child.m_parent = other;
                other.m_children.Add(child);
            }
            return other;
        }
    }

    /// <summary>
    /// The transform of a UI object.
    /// </summary>
    public class RectTransform : Transform
    {
        public Vector2 sizeDelta = new Vector2(100f, 100f);
    }
}
