// Plain stand-in for the Unity engine (UnityEngine): only what this project calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        static int s_LastID;
        [NonSerialized] internal int m_ID;
        [NonSerialized] internal string m_Name = "";
        [NonSerialized] internal bool m_Destroyed;

        public Object() { m_ID = ++s_LastID; }

        // A component shares its name with its GameObject.
        internal virtual Object NameHolder { get { return this; } }
        public string name { get { return NameHolder.m_Name; } set { NameHolder.m_Name = value; } }
        public int GetInstanceID() { return m_ID; }
        public override string ToString() { return this == null ? "null" : name + " (" + GetType().FullName + ")"; }

        // Unity's rule: a destroyed Object compares equal to null.
        static bool Same(Object a, Object b)
        {
            bool aNull = (object)a == null, bNull = (object)b == null;
            if (aNull && bNull) return true;
            if (bNull) return a.m_Destroyed;
            if (aNull) return b.m_Destroyed;
            return ReferenceEquals(a, b);
        }
        public static bool operator ==(Object a, Object b) { return Same(a, b); }
        public static bool operator !=(Object a, Object b) { return !Same(a, b); }
        public override bool Equals(object other) { return (other == null || other is Object) && Same(this, other as Object); }
        public override int GetHashCode() { return m_ID; }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t)
        {
            if ((object)obj != null) EngineLoop.destroys.Add(new KeyValuePair<Object, double>(obj, Time.m_Time + t));
        }
        public static void DestroyImmediate(Object obj) { EngineLoop.DestroyNow(obj); }
        /// <summary>
        /// Does nothing here, unlike Unity, which keeps the object alive when another scene is
        /// loaded.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) { }

        public static Object[] FindObjectsOfType(Type type)
        {
            var found = new List<Object>();
            foreach (GameObject go in EngineLoop.objects.ToArray())
            {
                if (!go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) found.Add(go);
                foreach (Component c in go.m_Components) if (type.IsInstanceOfType(c)) found.Add(c);
            }
            Array result = Array.CreateInstance(type, found.Count);
            for (int i = 0; i < found.Count; i++) result.SetValue(found[i], i);
            return (Object[])result;
        }
        public static T[] FindObjectsOfType<T>() where T : Object { return (T[])FindObjectsOfType(typeof(T)); }

        public static Object Instantiate(Object original) { return Clone(original, false, Vector3.zero, Quaternion.identity); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Clone(original, true, position, rotation); }
        public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Instantiate((Object)original, position, rotation); }

        // Deep copy: a GameObject (or a component's GameObject) is copied with its children and
        // components; references to objects inside the copied hierarchy point to the copies.
        static Object Clone(Object original, bool place, Vector3 position, Quaternion rotation)
        {
            if ((object)original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject source = original as GameObject;
            if ((object)source == null && original is Component) source = ((Component)original).m_GameObject;
            if ((object)source == null)
            {
                Object copy = (Object)NewOf(original.GetType());
                map[original] = copy;
                CopyFields(original, copy, map);
                copy.m_Name = original.name + "(Clone)";
                return copy;
            }
            GameObject root = CloneTree(source, map);
            foreach (var pair in new List<KeyValuePair<object, object>>(map)) if (pair.Key is Component) CopyFields(pair.Key, pair.Value, map);
            root.m_Name = source.m_Name + "(Clone)";
            root.m_ActiveSelf = false;
            if (place) { root.transform.position = position; root.transform.rotation = rotation; }
            root.m_ActiveSelf = source.m_ActiveSelf;
            EngineLoop.ActivationChanged(root, false);
            return (Object)map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<object, object> map)
        {
            GameObject copy = new GameObject(source.m_Name, true);
            map[source] = copy;
            copy.m_ActiveSelf = source.m_ActiveSelf;
            copy.layer = source.layer;
            foreach (Component c in source.m_Components)
            {
                Component cc = (Component)NewOf(c.GetType());
                cc.m_GameObject = copy;
                copy.m_Components.Add(cc);
                map[c] = cc;
            }
            foreach (Transform child in source.transform.m_Children)
            {
                Transform cc = CloneTree(child.m_GameObject, map).transform;
                cc.m_Parent = copy.transform;
                copy.transform.m_Children.Add(cc);
            }
            return copy;
        }

        static object NewOf(Type type)
        {
            ConstructorInfo ctor = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            object o = ctor != null ? ctor.Invoke(null) : RuntimeHelpers.GetUninitializedObject(type);
            Object uo = o as Object;
            if ((object)uo != null && uo.m_ID == 0) { uo.m_ID = ++s_LastID; uo.m_Name = ""; }
            return o;
        }

        // Engine types copy all their state; scripts copy what Unity serializes (public or
        // [SerializeField] fields of serializable types).
        static void CopyFields(object source, object copy, Dictionary<object, object> map)
        {
            for (Type t = source.GetType(); t != null; t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsInitOnly || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    bool engine = t.Assembly == typeof(Object).Assembly;
                    if (!engine && !((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && Serialized(f.FieldType))) continue;
                    f.SetValue(copy, CloneValue(f.GetValue(source), map));
                }
            }
        }

        static bool Serialized(Type t)
        {
            if (t.IsArray) return t.GetArrayRank() == 1 && Serialized(t.GetElementType());
            // Nested collections such as a List of Lists or an array of Lists pass this test and
            // get copied, though Unity does not serialize a collection of collections.
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serialized(t.GetGenericArguments()[0]);
            if (typeof(Delegate).IsAssignableFrom(t)) return false;
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
                || t.Assembly == typeof(Object).Assembly || (t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly);
        }

        static object CloneValue(object value, Dictionary<object, object> map)
        {
            // A null field stays null in the copy. Unity's serializer instead fills a null field
            // of a [Serializable] class type with a new instance.
            if (value == null || value is string || value is Delegate) return value is Delegate ? null : value;
            object mapped;
            if (map.TryGetValue(value, out mapped)) return mapped;
            Type t = value.GetType();
            if (value is Object || t.IsValueType) return value;
            if (value is Array)
            {
                Array a = (Array)value, r = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) r.SetValue(CloneValue(a.GetValue(i), map), i);
                return r;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList r = (IList)Activator.CreateInstance(t);
                foreach (object e in (IList)value) if (!(e is Delegate)) r.Add(CloneValue(e, map));
                return r;
            }
            if (t.IsGenericType && value is IDictionary)
            {
                IDictionary r = (IDictionary)Activator.CreateInstance(t);
                foreach (DictionaryEntry e in (IDictionary)value) r[CloneValue(e.Key, map)] = CloneValue(e.Value, map);
                return r;
            }
            if (t.Assembly == typeof(Object).Assembly || (t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly))
            {
                object r = NewOf(t);
                map[value] = r;
                CopyFields(value, r, map);
                return r;
            }
            return value;
        }
    }
}
