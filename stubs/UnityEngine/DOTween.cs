// Engine stand-in (not DOTween): the tweens the game calls (DOScale, DOAnchorPos, DOFade), their
// settings (ease, update time, loops, OnComplete), and the per-frame update the engine drives.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease
    {
        Linear,
        OutQuad,
        InBack,
        OutBack
    }

    public enum LoopType
    {
        Restart,
        Yoyo
    }

    public delegate void TweenCallback();

    public class Tween
    {
        const float BackOvershoot = 1.70158f;

        internal readonly UnityEngine.Object target;
        internal readonly float duration;
        internal Ease ease = Ease.OutQuad;
        internal bool isIndependentUpdate;
        internal TweenCallback onComplete;
        internal int loops = 1;
        internal LoopType loopType = LoopType.Restart;

        // Time into the current loop, and the loops finished so far.
        float elapsed;
        int completedLoops;

        internal Tween(UnityEngine.Object target, float duration)
        {
            this.target = target;
            this.duration = duration;
        }

        // Sets the value at eased progress p: 0 is the start value, 1 the end value.
        internal virtual void Apply(float p)
        {
        }

        // Sets exactly the start value (atEnd false) or the end value (atEnd true).
        internal virtual void ApplyExact(bool atEnd)
        {
        }

        // A Yoyo loop with an odd index plays the forward motion backwards in time.
        bool Backwards(int loop)
        {
            return loopType == LoopType.Yoyo && loop % 2 == 1;
        }

        // Moves the tween by deltaTime and returns true when it has finished all its loops.
        internal bool Step(float deltaTime)
        {
            elapsed += deltaTime;
            while (elapsed >= duration)
            {
                bool backwards = Backwards(completedLoops);
                completedLoops++;
                if (loops >= 0 && completedLoops >= loops)
                {
                    ApplyExact(!backwards);
                    return true;
                }
                if (duration <= 0f)
                {
                    // A zero-length tween that loops forever finishes one loop per frame.
                    ApplyExact(!backwards);
                    elapsed = 0f;
                    return false;
                }
                elapsed -= duration;
            }
            float t = elapsed / duration;
            Apply(Evaluate(ease, Backwards(completedLoops) ? 1f - t : t));
            return false;
        }

        static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.Linear:
                {
                    return t;
                }
                case Ease.InBack:
                {
                    return t * t * ((BackOvershoot + 1f) * t - BackOvershoot);
                }
                case Ease.OutBack:
                {
                    float u = t - 1f;
                    return u * u * ((BackOvershoot + 1f) * u + BackOvershoot) + 1f;
                }
                default:
                {
                    return -t * (t - 2f);
                }
            }
        }
    }

    public class Tweener : Tween
    {
        readonly Action<float> apply;
        readonly Action<bool> applyExact;

        internal Tweener(UnityEngine.Object target, float duration, Action<float> apply, Action<bool> applyExact)
            : base(target, duration)
        {
            this.apply = apply;
            this.applyExact = applyExact;
        }

        internal override void Apply(float p) { apply(p); }
        internal override void ApplyExact(bool atEnd) { applyExact(atEnd); }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 start = target ? target.localScale : endValue;
            return DOTween.Add(new Tweener(target, duration,
                p => target.localScale = start + (endValue - start) * p,
                atEnd => target.localScale = atEnd ? endValue : start));
        }

        public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration)
        {
            Vector2 start = target ? target.anchoredPosition : endValue;
            return DOTween.Add(new Tweener(target, duration,
                p => target.anchoredPosition = start + (endValue - start) * p,
                atEnd => target.anchoredPosition = atEnd ? endValue : start));
        }

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            float start = target ? target.alpha : endValue;
            return DOTween.Add(new Tweener(target, duration,
                p => target.alpha = start + (endValue - start) * p,
                atEnd => target.alpha = atEnd ? endValue : start));
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        // true moves the tween by unscaled time, so it runs while Time.timeScale is 0.
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween
        {
            t.isIndependentUpdate = isIndependentUpdate;
            return t;
        }

        // Replaces any earlier callback; it runs once, after the end value is set.
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        // loops counts every play, a Yoyo return included; -1 (or any negative) loops forever and
        // 0 plays once.
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.loops = loops < 0 ? -1 : Math.Max(loops, 1);
            t.loopType = loopType;
            return t;
        }
    }

    public static class DOTween
    {
        static readonly List<Tween> active = new List<Tween>();

        internal static Tweener Add(Tweener tweener)
        {
            active.Add(tweener);
            return tweener;
        }

        // Called by the engine on a reset: drops every tween without moving it or calling back.
        internal static void Clear()
        {
            active.Clear();
        }

        // Called by the engine once a frame. Tweens created during this call (from an OnComplete)
        // are first moved on the next call. A tween whose target was destroyed is dropped without
        // a callback. A callback that throws is logged, as a script's exception is.
        internal static void Update(float deltaTime, float unscaledDeltaTime)
        {
            foreach (Tween tween in active.ToArray())
            {
                if (!active.Contains(tween))
                {
                    // Cleared by a callback earlier in this call.
                    continue;
                }
                if (!tween.target)
                {
                    active.Remove(tween);
                    continue;
                }
                if (!tween.Step(tween.isIndependentUpdate ? unscaledDeltaTime : deltaTime))
                {
                    continue;
                }
                active.Remove(tween);
                try
                {
                    if (tween.onComplete != null)
                    {
                        tween.onComplete();
                    }
                }
                catch (Exception e)
                {
                    EngineHost.errors.Add(e);
                    Debug.LogError(e);
                }
            }
        }
    }
}
