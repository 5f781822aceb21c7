// Stand-in for DOTween (DG.Tweening): only the members the game's scripts call. Tweens run with the
// engine's frames from the value at their start to the target over their duration; a Sequence plays
// its parts at their times; a tween whose target has been destroyed is dropped.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace DG.Tweening
{
    public enum LoopType { Restart, Yoyo, Incremental }

    public delegate void TweenCallback();

    public abstract class Tween
    {
        internal float elapsed;
        internal int loops = 1;
        internal LoopType loopType;
        internal bool owned, done;

        internal abstract float Duration { get; }
        /// <summary>Moves the tween to time t; false once it is over or its target is gone.</summary>
        internal abstract bool GoTo(float t);

        internal bool Advance(float dt)
        {
            elapsed += dt;
            float d = Duration;
            if (loops == 1 || d <= 0) return GoTo(Math.Min(elapsed, d)) && elapsed < d;
            int n = (int)(elapsed / d);
            if (loops > 0 && n >= loops) return GoTo(loopType == LoopType.Yoyo && loops % 2 == 0 ? 0 : d) && false;
            float local = elapsed - n * d;
            return GoTo(loopType == LoopType.Yoyo && n % 2 == 1 ? d - local : local);
        }
    }

    public class Tweener : Tween
    {
        internal Object target;
        internal float duration;
        internal Action begin;
        internal Action<float> apply;
        bool begun;

        internal override float Duration => duration;
        internal override bool GoTo(float t)
        {
            if (!target) return false;
            if (!begun) { begun = true; begin(); }
            apply(duration <= 0 ? 1 : t / duration);
            return true;
        }
    }

    public class Sequence : Tween
    {
        readonly List<(float at, Tween tween, TweenCallback call)> parts = new List<(float, Tween, TweenCallback)>();
        readonly HashSet<int> fired = new HashSet<int>();
        float end;

        internal override float Duration => end;

        public Sequence Append(Tween t) => Insert(end, t);
        public Sequence Insert(float atPosition, Tween t)
        {
            DOTween.active.Remove(t);
            t.owned = true;
            parts.Add((atPosition, t, null));
            end = Math.Max(end, atPosition + t.Duration);
            return this;
        }
        public Sequence AppendInterval(float interval) { end += interval; return this; }
        public Sequence AppendCallback(TweenCallback callback) { parts.Add((end, null, callback)); return this; }

        internal override bool GoTo(float t)
        {
            for (int i = 0; i < parts.Count; i++)
            {
                var (at, tween, call) = parts[i];
                if (t + 1e-4f < at) continue;
                if (call != null)
                {
                    if (fired.Add(i))
                        try { call(); } catch (Exception e) { Engine.Report(e); }
                }
                else if (!tween.done) tween.done = !tween.GoTo(Math.Min(t - at, tween.Duration)) || t - at >= tween.Duration;
            }
            return true;
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> active = new List<Tween>();

        static DOTween()
        {
            Engine.tweenUpdate = Update;
            Engine.tweenKillAll = active.Clear;
        }

        public static Sequence Sequence() => Add(new Sequence());

        internal static T Add<T>(T t) where T : Tween
        {
            active.Add(t);
            return t;
        }

        static void Update()
        {
            foreach (var t in active.ToList())
                if (!t.Advance(Time.deltaTime)) { t.done = true; active.Remove(t); }
        }

        internal static Tweener To(Object target, float duration, Action begin, Action<float> apply)
        {
            var t = Add(new Tweener { target = target, duration = duration, begin = begin, apply = apply });
            if (duration <= 0) { t.GoTo(0); }
            return t;
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.loops = loops;
            t.loopType = loopType;
            return t;
        }
    }

    public static class ShortcutExtensions
    {
        static float Lerp(float a, float b, float p) => a + (b - a) * p;

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            float from = 0;
            return DOTween.To(target, duration, () => from = target.alpha, p => target.alpha = Lerp(from, endValue, p));
        }

        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            float from = 0;
            return DOTween.To(target, duration, () => from = target.color.a,
                p => { var c = target.color; c.a = Lerp(from, endValue, p); target.color = c; });
        }

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = default;
            return DOTween.To(target, duration, () => from = target.position, p => target.position = Vector3.Lerp(from, endValue, p));
        }

        public static Tweener DOMoveY(this Transform target, float endValue, float duration)
        {
            float from = 0;
            return DOTween.To(target, duration, () => from = target.position.y,
                p => { var v = target.position; v.y = Lerp(from, endValue, p); target.position = v; });
        }

        public static Tweener DOSizeDelta(this RectTransform target, Vector2 endValue, float duration)
        {
            Vector2 from = default;
            return DOTween.To(target, duration, () => from = target.sizeDelta,
                p => target.sizeDelta = new Vector2(Lerp(from.x, endValue.x, p), Lerp(from.y, endValue.y, p)));
        }
    }
}
