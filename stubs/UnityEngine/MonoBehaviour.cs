// Stand-in for the Unity engine's Behaviour and MonoBehaviour (lifecycle messages, coroutines,
// Invoke timers) and the yield instructions the scripts use. Frames are run by Engine.cs.
using System;
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity's Behaviour, there is no public enabled property. The flag starts true and can
    /// only be changed inside this assembly, for example when Instantiate copies it.
    /// </summary>
    public class Behaviour : Component
    {
        internal bool enabledValue = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, enableNotified;

        // Awake once, then OnEnable if enabled; called when the GameObject becomes active in hierarchy.
        internal void Activate()
        {
            if (!awoken)
            {
                awoken = true;
                Engine.Call(this, "Awake");
            }
            if (enabledValue && !enableNotified && !Dead && gameObject.notifiedActive)
            {
                enableNotified = true;
                Engine.Call(this, "OnEnable");
            }
        }

        // Deactivation stops this behaviour's coroutines (as Unity does) and runs OnDisable.
        internal void Deactivate()
        {
            foreach (Coroutine c in Engine.coroutines)
                if (c.owner == this) c.done = true;
            if (enableNotified)
            {
                enableNotified = false;
                Engine.Call(this, "OnDisable");
            }
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine();
            c.owner = this;
            c.routine = routine;
            Engine.coroutines.Add(c);
            c.Step();
            return c;
        }

        public Coroutine StartCoroutine(string methodName)
        {
            MethodInfo m = Engine.FindMethod(GetType(), methodName, mi => mi.GetParameters().Length == 0 && typeof(IEnumerator).IsAssignableFrom(mi.ReturnType));
            if (m == null)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            return StartCoroutine((IEnumerator)m.Invoke(m.IsStatic ? null : this, null));
        }

        // Calls the method after time seconds of scaled time.
        public void Invoke(string methodName, float time)
        {
            AddInvoke(methodName, time, -1);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            AddInvoke(methodName, time, repeatRate);
        }

        private void AddInvoke(string methodName, float time, float repeatRate)
        {
            Engine.Invocation inv = new Engine.Invocation();
            inv.owner = this;
            inv.method = methodName;
            inv.due = Engine.scaledClock + time;
            inv.repeat = repeatRate;
            Engine.invokes.Add(inv);
        }

        public void CancelInvoke(string methodName)
        {
            foreach (Engine.Invocation inv in Engine.invokes)
                if (inv.owner == this && inv.method == methodName) inv.cancelled = true;
        }
    }

    // A running coroutine: resumes once per frame when what it yielded is done.
    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal bool done;
        private int frame;
        private double until = -1;
        private bool realtime;

        internal void Step()
        {
            bool more;
            try { more = routine.MoveNext(); }
            catch (Exception e) { Debug.LogError(e); more = false; }
            if (!more) { done = true; return; }
            frame = Engine.frameCount;
            until = -1;
            object y = routine.Current;
            // Unlike Unity, which waits for a yielded Coroutine or IEnumerator to finish, this
            // stub resumes any yield other than the two wait types on the next frame. That
            // includes null and other coroutines.
            if (y is WaitForSeconds) { until = Engine.scaledClock + ((WaitForSeconds)y).seconds; realtime = false; }
            else if (y is WaitForSecondsRealtime) { until = Engine.unscaledClock + ((WaitForSecondsRealtime)y).seconds; realtime = true; }
        }

        internal bool Ready()
        {
            if (Engine.frameCount <= frame) return false;
            if (until >= 0) return (realtime ? Engine.unscaledClock : Engine.scaledClock) + 1e-6 >= until;
            return true;
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForSecondsRealtime
    {
        internal readonly float seconds;
        public WaitForSecondsRealtime(float seconds) { this.seconds = seconds; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }
}
