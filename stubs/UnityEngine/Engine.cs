// Stand-in for the Unity engine's player loop (stand-in-only API): Engine.Advance/Frame run
// frames (Start, Update, Invoke timers, coroutines, tweens); Engine.Reset clears everything.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public static float FrameTime = 1 / 30f;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static int frameCount;
        internal static double scaledClock, unscaledClock;

        internal class Invocation
        {
            internal MonoBehaviour owner;
            internal string method;
            internal double due;
            internal float repeat;
            internal bool cancelled;
        }

        // Runs frames of FrameTime real seconds until the given seconds have passed.
        public static void Advance(float seconds)
        {
            int frames = (int)Math.Ceiling(seconds / FrameTime - 1e-4);
            for (int i = 0; i < frames; i++) Frame();
        }

        public static void Frame()
        {
            frameCount++;
            // deltaTime here is always FrameTime times timeScale, while in Unity it follows the
            // real length of each frame.
            Time.deltaTime = FrameTime * Time.timeScale;
            scaledClock += Time.deltaTime;
            unscaledClock += FrameTime;
            Input.BeginFrame();

            MonoBehaviour[] snapshot = behaviours.ToArray();
            foreach (MonoBehaviour mb in snapshot)
            {
                if (mb.Dead || mb.started || !mb.awoken || !mb.enabledValue || !mb.gameObject.activeInHierarchy) continue;
                mb.started = true;
                Call(mb, "Start");
            }
            foreach (MonoBehaviour mb in snapshot)
            {
                if (mb.Dead || !mb.started || !mb.enabledValue || !mb.gameObject.activeInHierarchy) continue;
                Call(mb, "Update");
            }

            // Unity also calls LateUpdate after Update every frame, plus FixedUpdate on its
            // physics steps; this loop calls neither.
            foreach (Invocation inv in invokes.ToArray())
            {
                if (inv.cancelled || inv.owner.Dead || scaledClock + 1e-6 < inv.due) continue;
                if (inv.repeat >= 0) inv.due += inv.repeat;
                else inv.cancelled = true;
                MethodInfo m = FindMethod(inv.owner.GetType(), inv.method, mi => mi.GetParameters().Length == 0);
                if (m == null) Debug.LogError("Trying to Invoke method: " + inv.owner.GetType().Name + "." + inv.method + " couldn't be called.");
                else Run(m.IsStatic ? null : inv.owner, m, null);
            }
            invokes.RemoveAll(inv => inv.cancelled || inv.owner.Dead);

            foreach (Coroutine c in coroutines.ToArray())
                if (!c.done && c.Ready()) c.Step();
            coroutines.RemoveAll(c => c.done);

            DG.Tweening.DOTween.Update(Time.deltaTime, FrameTime);
            Input.EndFrame();
        }

        // Destroys every GameObject (without callbacks) and clears all stand-in state.
        public static void Reset()
        {
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
                foreach (Component c in go.components) c.destroyed = true;
            }
            objects.Clear();
            behaviours.Clear();
            coroutines.Clear();
            invokes.Clear();
            DG.Tweening.DOTween.Clear();
            PlayerPrefs.DeleteAll();
            Time.timeScale = 1;
            Input.Clear();
            Application.HasQuit = false;
            AndroidJavaObject.ClearState();
            Umeng.GA.Calls.Clear();
            AppLovin.Calls.Clear();
            AppLovin.RewardedLoaded = false;
            AppLovin.InterstitialLoaded = false;
        }

        internal static void Forget(MonoBehaviour mb)
        {
            foreach (Coroutine c in coroutines)
                if (c.owner == mb) c.done = true;
            foreach (Invocation inv in invokes)
                if (inv.owner == mb) inv.cancelled = true;
            behaviours.Remove(mb);
        }

        private static readonly Dictionary<Type, Dictionary<string, MethodInfo>> lifecycle = new Dictionary<Type, Dictionary<string, MethodInfo>>();

        // Calls a lifecycle message (Awake, OnEnable, Start, Update, OnDisable, OnDestroy) if the script has it.
        internal static void Call(MonoBehaviour mb, string message)
        {
            Dictionary<string, MethodInfo> byName;
            if (!lifecycle.TryGetValue(mb.GetType(), out byName))
                lifecycle[mb.GetType()] = byName = new Dictionary<string, MethodInfo>();
            MethodInfo m;
            if (!byName.TryGetValue(message, out m))
                byName[message] = m = FindMethod(mb.GetType(), message, mi => !mi.IsStatic && mi.GetParameters().Length == 0);
            if (m != null) Run(mb, m, null);
        }

        // The first method of that name (any visibility, instance or static) up the script's class
        // chain, stopping at the stand-in classes.
        internal static MethodInfo FindMethod(Type type, string name, Func<MethodInfo, bool> ok)
        {
            for (Type t = type; t != null && t.Assembly != typeof(Engine).Assembly; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                    if (m.Name == name && ok(m)) return m;
            return null;
        }

        // Like Unity, an exception thrown by a script is logged and the frame goes on.
        internal static void Run(object target, MethodInfo m, object[] args)
        {
            try
            {
                m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
        }
    }
}
