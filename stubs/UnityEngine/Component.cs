// Plain stand-in for the Unity engine (UnityEngine): only what this project calls.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Forwards transform and component lookups to m_GameObject, which also supplies its name when
    /// set.
    /// </summary>
    public class Component : Object
    {
        [NonSerialized] internal GameObject m_GameObject;

        internal override Object NameHolder { get { return (object)m_GameObject != null ? m_GameObject : this; } }
        public GameObject gameObject { get { return m_GameObject; } }
        public Transform transform { get { return m_GameObject.transform; } }

        public Component GetComponent(Type type) { return m_GameObject.GetComponent(type); }
        public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
        public T[] GetComponents<T>() { return m_GameObject.GetComponents<T>(); }
    }
}
