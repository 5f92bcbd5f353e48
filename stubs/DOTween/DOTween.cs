// Stand-in for the DOTween tweening plugin (namespace DG.Tweening): the shortcuts the scripts use.
// A tween waits its delay, starts from the current value, reaches the end value after its
// duration (scaled time, or unscaled with SetUpdate(true)), then runs OnComplete. Engine.Frame
// drives it.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>
    /// This stub has only Linear and OutQuad, while the real DOTween Ease enum offers many more
    /// curves.
    /// </summary>
    public enum Ease
    {
        Linear,
        OutQuad
    }

    public class Tween
    {
        internal object target;
        internal float duration, delay, elapsed;
        internal bool unscaled, started, killed;
        internal Ease ease = Ease.OutQuad;
        internal TweenCallback onComplete;
        internal Action begin;
        internal Action<float> apply;

        // Moves the tween on by dt; returns true when it has just reached its end.
        internal bool Advance(float dt)
        {
            elapsed += dt;
            if (elapsed < delay) return false;
            if (!started) { started = true; begin(); }
            float t = duration <= 0 ? 1 : Mathf.Clamp01((elapsed - delay) / duration);
            apply(t >= 1 ? 1 : ease == Ease.Linear ? t : 1 - (1 - t) * (1 - t));
            return t >= 1;
        }

        internal void Complete()
        {
            killed = true;
            if (onComplete == null) return;
            try { onComplete(); }
            catch (Exception e) { Debug.LogError(e); }
        }
    }

    public class Tweener : Tween
    {
    }

    public static class TweenSettingsExtensions
    {
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { t.unscaled = isIndependentUpdate; return t; }
    }

    public static class DOTween
    {
        private static readonly List<Tween> tweens = new List<Tween>();

        public static bool IsTweening(object target)
        {
            foreach (Tween t in tweens)
                if (!t.killed && ReferenceEquals(t.target, target)) return true;
            return false;
        }

        internal static Tweener To(object target, float duration, Action begin, Action<float> apply)
        {
            Tweener t = new Tweener();
            t.target = target;
            t.duration = duration;
            t.begin = begin;
            t.apply = apply;
            tweens.Add(t);
            return t;
        }

        internal static int Kill(object target, bool complete)
        {
            int n = 0;
            foreach (Tween t in tweens.ToArray())
            {
                if (t.killed || !ReferenceEquals(t.target, target)) continue;
                n++;
                t.killed = true;
                if (!complete) continue;
                if (!t.started) { t.started = true; t.begin(); }
                t.apply(1);
                t.Complete();
            }
            tweens.RemoveAll(t => t.killed);
            return n;
        }

        internal static void Update(float scaledDelta, float unscaledDelta)
        {
            foreach (Tween t in tweens.ToArray())
                if (!t.killed && t.Advance(t.unscaled ? unscaledDelta : scaledDelta)) t.Complete();
            tweens.RemoveAll(t => t.killed);
        }

        internal static void Clear() { tweens.Clear(); }

        // The exact end value at t = 1.
        internal static float Lerp(float from, float to, float t) { return t >= 1 ? to : from + (to - from) * t; }
    }

    public static class ShortcutExtensions
    {
        /// <summary>
        /// The real DOMove also takes an optional snapping flag that this stub leaves out.
        /// </summary>
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = Vector3.zero;
            return DOTween.To(target, duration, () => from = target.position, t => target.position = new Vector3(
                DOTween.Lerp(from.x, endValue.x, t), DOTween.Lerp(from.y, endValue.y, t), DOTween.Lerp(from.z, endValue.z, t)));
        }

        /// <summary>
        /// As with DOMove, the real DOLocalMoveX has an optional snapping flag that is missing
        /// here.
        /// </summary>
        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration)
        {
            float from = 0;
            return DOTween.To(target, duration, () => from = target.localPosition.x, t =>
            {
                Vector3 p = target.localPosition;
                p.x = DOTween.Lerp(from, endValue, t);
                target.localPosition = p;
            });
        }

        // Stops the target's tweens; with complete, they first jump to their end and run OnComplete.
        public static int DOKill(this Component target, bool complete = false)
        {
            return DOTween.Kill(target, complete);
        }
    }

    public static class ShortcutExtensions46
    {
        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            float from = 0;
            return DOTween.To(target, duration, () => from = target.alpha, t => target.alpha = DOTween.Lerp(from, endValue, t));
        }

        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            float from = 0;
            return DOTween.To(target, duration, () => from = target.color.a, t =>
            {
                Color c = target.color;
                c.a = DOTween.Lerp(from, endValue, t);
                target.color = c;
            });
        }

        public static Tweener DOColor(this Image target, Color endValue, float duration)
        {
            Color from = Color.white;
            return DOTween.To(target, duration, () => from = target.color, t => target.color = new Color(
                DOTween.Lerp(from.r, endValue.r, t), DOTween.Lerp(from.g, endValue.g, t),
                DOTween.Lerp(from.b, endValue.b, t), DOTween.Lerp(from.a, endValue.a, t)));
        }
    }
}
