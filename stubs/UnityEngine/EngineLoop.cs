// Plain stand-in for the Unity engine (UnityEngine): only what this project calls.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    // Frame driver for the host and tests: plays the part of Unity's player loop.
    public static class EngineLoop
    {
        public static float frameTime = 1f / 60f;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<KeyValuePair<Object, double>> destroys = new List<KeyValuePair<Object, double>>();

        internal sealed class Invocation
        {
            internal MonoBehaviour owner;
            internal MethodInfo method;
            internal double due;
        }

        // One frame: Start for new behaviours, Update, due Invokes and coroutines, LateUpdate,
        // then the deferred Destroys.
        public static void Step()
        {
            Time.frameCount++;
            Time.unscaledDeltaTime = frameTime;
            Time.deltaTime = frameTime * Time.timeScale;
            Time.m_Time += Time.deltaTime;
            Time.m_UnscaledTime += frameTime;
            Input.NextFrame();

            List<MonoBehaviour> all = Behaviours();
            foreach (MonoBehaviour mb in all) if (mb.m_Live && !mb.m_Started) { mb.m_Started = true; Call(mb, "Start"); }
            // No FixedUpdate or OnGUI is called in a frame here, while Unity's player loop calls
            // both.
            foreach (MonoBehaviour mb in all) if (mb.m_Live && mb.m_Started) Call(mb, "Update");
            foreach (Invocation i in invokes.ToArray())
            {
                if (Time.m_Time + 1e-6 < i.due || !invokes.Remove(i)) continue;
                if (!i.owner.m_Destroyed) Run(i.owner, i.method, null);
            }
            foreach (Coroutine c in coroutines.ToArray()) if (c.Ready) c.Resume();
            coroutines.RemoveAll(c => c.done);
            foreach (MonoBehaviour mb in Behaviours()) if (mb.m_Live && mb.m_Started) Call(mb, "LateUpdate");
            foreach (var d in destroys.ToArray())
            {
                if (Time.m_Time + 1e-6 < d.Value || !destroys.Remove(d)) continue;
                DestroyNow(d.Key);
            }
        }

        public static void Run(float seconds)
        {
            int frames = (int)Math.Ceiling(seconds / frameTime - 1e-4);
            for (int i = 0; i < frames; i++) Step();
        }

        public static void Quit()
        {
            foreach (MonoBehaviour mb in Behaviours()) Call(mb, "OnApplicationQuit");
        }

        // Destroys the whole scene (and the assets) and clears the engine's static state.
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray()) if ((object)go.transform.m_Parent == null) DestroyNow(go);
            objects.Clear();
            coroutines.Clear();
            invokes.Clear();
            destroys.Clear();
            Resources.Clear();
            Time.Reset();
            Input.Reset();
            Screen.Reset();
            Application.Reset();
            LayerMask.Reset();
        }

        // The MonoBehaviours of the objects active in the scene, in creation and add order.
        static List<MonoBehaviour> Behaviours()
        {
            var all = new List<MonoBehaviour>();
            foreach (GameObject go in objects.ToArray())
                if (go.activeInHierarchy)
                    foreach (Component c in go.m_Components) if (c is MonoBehaviour) all.Add((MonoBehaviour)c);
            return all;
        }

        internal static void ActivationChanged(GameObject go, bool was)
        {
            bool now = go.activeInHierarchy;
            if (now && !was) ActivateTree(go);
            if (was && !now) DeactivateTree(go);
        }
        static void ActivateTree(GameObject go)
        {
            foreach (Component c in go.m_Components.ToArray())
            {
                if (!go.activeInHierarchy) return;
                if (c is Behaviour) ((Behaviour)c).Activate();
            }
            foreach (Transform child in go.transform.m_Children.ToArray())
                if (child.m_GameObject.activeInHierarchy) ActivateTree(child.m_GameObject);
        }
        static void DeactivateTree(GameObject go)
        {
            foreach (Component c in go.m_Components.ToArray()) if (c is Behaviour) ((Behaviour)c).Deactivate();
            foreach (Transform child in go.transform.m_Children.ToArray())
                if (child.m_GameObject.m_ActiveSelf) DeactivateTree(child.m_GameObject);
        }

        internal static void DestroyNow(Object obj)
        {
            if ((object)obj == null || obj.m_Destroyed) return;
            GameObject go = obj as GameObject;
            Component component = obj as Component;
            if ((object)go != null)
            {
                if (go.activeInHierarchy) DeactivateTree(go);
                Kill(go);
                Transform p = go.transform.m_Parent;
                if ((object)p != null) { p.m_Children.Remove(go.transform); go.transform.m_Parent = null; }
            }
            else if ((object)component != null)
            {
                if (component is Transform)
                {
                    Debug.LogError("Can't destroy Transform component of '" + component.name + "'. If you want to destroy the game object, please call 'Destroy' on the game object instead.");
                    return;
                }
                if (component is Behaviour) ((Behaviour)component).Deactivate();
                Kill(component);
                if ((object)component.m_GameObject != null) component.m_GameObject.m_Components.Remove(component);
            }
            else obj.m_Destroyed = true;
        }
        static void Kill(GameObject go)
        {
            foreach (Transform child in go.transform.m_Children.ToArray()) Kill(child.m_GameObject);
            foreach (Component c in go.m_Components.ToArray()) Kill(c);
            go.m_Destroyed = true;
            objects.Remove(go);
        }
        static void Kill(Component c)
        {
            Behaviour b = c as Behaviour;
            if ((object)b != null && b.m_Awoken) Call(b, "OnDestroy");
            MonoBehaviour mb = c as MonoBehaviour;
            if ((object)mb != null) { mb.StopAllCoroutines(); mb.CancelInvoke(); }
            c.m_Destroyed = true;
        }

        // Life-cycle methods are found by name, public or private, on the type or a base type.
        internal static void Call(Behaviour mb, string methodName)
        {
            MethodInfo m = FindMethod(mb.GetType(), methodName, null);
            if (m != null) Run(mb, m, null);
        }

        // Exceptions are printed, as Unity does, so one broken script does not stop the frame.
        internal static void Run(Behaviour mb, MethodInfo m, object[] args)
        {
            try { m.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, args, null); }
            catch (Exception e) { Debug.LogException(e, mb); }
        }

        static readonly Dictionary<Tuple<Type, string, Type>, MethodInfo> methods = new Dictionary<Tuple<Type, string, Type>, MethodInfo>();

        // argType null: no parameters; typeof(void): one parameter of any reference type;
        // otherwise one parameter that takes argType.
        internal static MethodInfo FindMethod(Type type, string methodName, Type argType)
        {
            var key = Tuple.Create(type, methodName, argType);
            MethodInfo found;
            if (methods.TryGetValue(key, out found)) return found;
            for (Type t = type; found == null && t != null && t != typeof(Behaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != methodName) continue;
                    ParameterInfo[] ps = m.GetParameters();
                    bool fits = argType == null ? ps.Length == 0
                        : ps.Length == 1 && (argType == typeof(void) ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsAssignableFrom(argType));
                    if (fits) { found = m; break; }
                }
            }
            methods[key] = found;
            return found;
        }
    }
}
