// Plain stand-in for the Unity engine (UnityEngine): only what this project calls.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

    public sealed class GameObject : Object
    {
        [NonSerialized] internal readonly List<Component> m_Components = new List<Component>();
        [NonSerialized] internal bool m_ActiveSelf = true;
        // Set by Resources.Add: the hierarchy is an asset, not part of the scene.
        [NonSerialized] internal bool m_Asset;

        public GameObject(string name) : this(name, new Type[0]) { }
        public GameObject(string name, params Type[] components) : this(name, true)
        {
            Component t = Array.IndexOf(components, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform();
            t.m_GameObject = this;
            m_Components.Add(t);
            foreach (Type type in components) if (!typeof(Transform).IsAssignableFrom(type)) AddComponent(type);
        }
        // Bare object without components, used by Instantiate.
        internal GameObject(string name, bool bare)
        {
            m_Name = name;
            EngineLoop.objects.Add(this);
        }

        public Transform transform { get { return (Transform)m_Components[0]; } }
        public GameObject gameObject { get { return this; } }
        /// <summary>
        /// Any int is kept here, while Unity accepts only layers 0 to 31 and logs an error for
        /// others.
        /// </summary>
        public int layer { get; set; }
        public bool activeSelf { get { return m_ActiveSelf; } }
        public bool activeInHierarchy
        {
            get
            {
                Transform p = transform.m_Parent;
                return !m_Destroyed && m_ActiveSelf && !m_Asset && ((object)p == null || p.m_GameObject.activeInHierarchy);
            }
        }
        // Active itself and all parents, whether in the scene or in an asset.
        internal bool ActiveChain { get { Transform p = transform.m_Parent; return m_ActiveSelf && ((object)p == null || p.m_GameObject.ActiveChain); } }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value) return;
            bool was = activeInHierarchy;
            m_ActiveSelf = value;
            EngineLoop.ActivationChanged(this, was);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type componentType)
        {
            if (typeof(Transform).IsAssignableFrom(componentType))
                return componentType == typeof(RectTransform) && !(transform is RectTransform) ? UseRectTransform() : transform;
            foreach (RequireComponent r in componentType.GetCustomAttributes(typeof(RequireComponent), true))
                if (r.m_Type0 != null && (object)GetComponent(r.m_Type0) == null) AddComponent(r.m_Type0);
            Component c = (Component)Activator.CreateInstance(componentType, true);
            c.m_GameObject = this;
            m_Components.Add(c);
            Behaviour b = c as Behaviour;
            if ((object)b != null && activeInHierarchy) b.Activate();
            return c;
        }

        RectTransform UseRectTransform()
        {
            Transform old = transform;
            var rt = new RectTransform();
            rt.m_GameObject = this;
            rt.m_LocalPosition = old.m_LocalPosition; rt.m_LocalRotation = old.m_LocalRotation; rt.m_LocalScale = old.m_LocalScale;
            rt.m_Parent = old.m_Parent;
            if ((object)old.m_Parent != null) old.m_Parent.m_Children[old.m_Parent.m_Children.IndexOf(old)] = rt;
            rt.m_Children.AddRange(old.m_Children);
            foreach (Transform child in rt.m_Children) child.m_Parent = rt;
            m_Components[0] = rt;
            old.m_Destroyed = true;
            return rt;
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in m_Components) if (type.IsInstanceOfType(c)) return c;
            return null;
        }
        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public T[] GetComponents<T>()
        {
            var found = new List<T>();
            foreach (Component c in m_Components) if (c is T) found.Add((T)(object)c);
            return found.ToArray();
        }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var found = new List<Component>();
            Collect(typeof(T), includeInactive, found);
            return found.ConvertAll(c => (T)(object)c).ToArray();
        }
        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
        {
            var found = new List<Component>();
            Collect(type, includeInactive, found);
            return found.ToArray();
        }
        void Collect(Type type, bool includeInactive, List<Component> found)
        {
            if (!includeInactive && !ActiveChain) return;
            foreach (Component c in m_Components) if (type.IsInstanceOfType(c)) found.Add(c);
            foreach (Transform child in transform.m_Children) child.m_GameObject.Collect(type, includeInactive, found);
        }

        // "A/B" follows the path through children; only active objects are found.
        public static GameObject Find(string name)
        {
            bool rooted = name.StartsWith("/");
            string[] parts = (rooted ? name.Substring(1) : name).Split(new[] { '/' }, 2);
            foreach (GameObject go in EngineLoop.objects.ToArray())
            {
                if (go.m_Name != parts[0] || !go.activeInHierarchy || (rooted && (object)go.transform.m_Parent != null)) continue;
                Transform t = parts.Length > 1 ? go.transform.Find(parts[1]) : go.transform;
                if ((object)t != null && t.m_GameObject.activeInHierarchy) return t.m_GameObject;
            }
            return null;
        }

        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            // Inactive objects get the message here too, while Unity sends nothing to a
            // deactivated object.
            if (!Deliver(methodName, value) && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
        public void SendMessageUpwards(string methodName, object value) { SendMessageUpwards(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessageUpwards(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            for (Transform t = transform; (object)t != null; t = t.m_Parent) received |= t.m_GameObject.Deliver(methodName, value);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        // Calls the method by name on every MonoBehaviour of this object (private ones too).
        bool Deliver(string methodName, object value)
        {
            bool received = false;
            foreach (Component c in m_Components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if ((object)mb == null) continue;
                Type t = mb.GetType();
                MethodInfo m = value == null ? EngineLoop.FindMethod(t, methodName, null) ?? EngineLoop.FindMethod(t, methodName, typeof(void))
                    : EngineLoop.FindMethod(t, methodName, value.GetType()) ?? EngineLoop.FindMethod(t, methodName, null);
                if (m == null) continue;
                received = true;
                EngineLoop.Run(mb, m, m.GetParameters().Length == 1 ? new[] { value } : null);
            }
            return received;
        }
    }
}
