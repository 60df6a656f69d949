// Plain stand-in for the Unity engine (UnityEngine): only what this project calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    // Awake, OnEnable, OnDisable and OnDestroy reach every Behaviour (engine ones too);
    // Start, Update, LateUpdate and coroutines are MonoBehaviour's.
    public class Behaviour : Component
    {
        bool m_Enabled = true;
        [NonSerialized] internal bool m_Awoken, m_Live;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                if (!m_Awoken || m_Destroyed || !m_GameObject.activeInHierarchy) return;
                if (value && !m_Live) { m_Live = true; EngineLoop.Call(this, "OnEnable"); }
                else if (!value && m_Live) { m_Live = false; EngineLoop.Call(this, "OnDisable"); }
            }
        }

        // Awake once, then OnEnable when enabled: the object has become active in the scene.
        internal void Activate()
        {
            if (m_Destroyed) return;
            if (!m_Awoken) { m_Awoken = true; EngineLoop.Call(this, "Awake"); }
            if (enabled && !m_Live && !m_Destroyed && m_GameObject.activeInHierarchy) { m_Live = true; EngineLoop.Call(this, "OnEnable"); }
        }
        // The object left the active scene (deactivated or destroyed): OnDisable, coroutines stop.
        internal void Deactivate()
        {
            if (m_Live) { m_Live = false; EngineLoop.Call(this, "OnDisable"); }
            if (this is MonoBehaviour) ((MonoBehaviour)this).StopAllCoroutines();
        }
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool m_Started;
        [NonSerialized] internal readonly List<Coroutine> m_Coroutines = new List<Coroutine>();

        public Coroutine StartCoroutine(string methodName)
        {
            MethodInfo m = EngineLoop.FindMethod(GetType(), methodName, null);
            if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
            return Begin((IEnumerator)m.Invoke(this, null));
        }
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) throw new ArgumentNullException("routine");
            return Begin(routine);
        }
        Coroutine Begin(IEnumerator routine)
        {
            if (!m_GameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = this, routine = routine };
            m_Coroutines.Add(c);
            EngineLoop.coroutines.Add(c);
            c.Resume();
            return c;
        }
        public void StopAllCoroutines() { foreach (Coroutine c in m_Coroutines.ToArray()) c.Stop(); }

        // Invoke runs on scaled time, even while the behaviour is disabled.
        public void Invoke(string methodName, float time)
        {
            MethodInfo m = EngineLoop.FindMethod(GetType(), methodName, null);
            if (m == null) { Debug.LogError("Trying to Invoke method: " + GetType().Name + "." + methodName + " couldn't be called."); return; }
            EngineLoop.invokes.Add(new EngineLoop.Invocation { owner = this, method = m, due = Time.m_Time + time });
        }
        public void CancelInvoke() { EngineLoop.invokes.RemoveAll(i => i.owner == this); }
    }

    // Waits in scaled time.
    public sealed class WaitForSeconds
    {
        internal float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal Coroutine parent, child;
        internal bool done;
        internal int frame;
        internal double resumeAt;

        internal Coroutine() { }

        internal bool Ready { get { return !done && child == null && Time.frameCount > frame && Time.m_Time + 1e-6 >= resumeAt; } }

        // Runs to the next yield and records what it waits for: a frame (null, 0, ...),
        // WaitForSeconds, or a nested coroutine (Coroutine or IEnumerator).
        internal void Resume()
        {
            while (!done)
            {
                bool more;
                try { more = routine.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); more = false; }
                if (done) return;
                if (!more) { Finish(); return; }
                object y = routine.Current;
                if (y is IEnumerator) y = owner.StartCoroutine((IEnumerator)y);
                Coroutine k = y as Coroutine;
                if (k != null)
                {
                    if (k.done) continue;
                    child = k;
                    k.parent = this;
                    return;
                }
                WaitForSeconds w = y as WaitForSeconds;
                // Any value other than WaitForSeconds or a coroutine counts here as a wait of one
                // frame. Unity gives some yield instructions their own timing; for example,
                // WaitForEndOfFrame resumes later in the same frame.
                frame = Time.frameCount;
                resumeAt = w != null ? Time.m_Time + w.m_Seconds : 0;
                return;
            }
        }
        internal void Stop()
        {
            done = true;
            owner.m_Coroutines.Remove(this);
        }
        void Finish()
        {
            Stop();
            Coroutine p = parent;
            if (p != null && !p.done) { p.child = null; p.Resume(); }
        }
    }
}
