// Replacement for DOTween (not DOTween's code): tweens and sequences, driven by the engine
// stand-in's frames, with the members that the scripts call.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// Only four eases exist in this stub, while DOTween itself has many more.
    /// </summary>
    public enum Ease
    {
        Linear, OutQuad, OutBack, OutExpo
    }

    public delegate void TweenCallback();

    public static class DOTween
    {
        internal static readonly List<Tween> active = new();

        public static Sequence Sequence() => Add(new Sequence());

        internal static T Add<T>(T tween) where T : Tween
        {
            active.Add(tween);
            return tween;
        }

        internal static void Step(float deltaTime)
        {
            foreach (var tween in active.ToArray())
            {
                tween.Goto(tween.position + deltaTime);
                if (tween.complete || tween.killed) active.Remove(tween);
            }
        }
    }

    public abstract class Tween
    {
        internal float delay, position;
        internal bool complete, killed;
        internal Ease ease = Ease.OutQuad;
        internal TweenCallback onComplete;
        internal abstract float Duration { get; }

        // time runs from the end of the delay and stops at Duration.
        internal abstract void Render(float time);

        internal void Goto(float time)
        {
            if (complete || killed) return;
            position = time;
            if (time < delay) return;
            Render(Math.Min(time - delay, Duration));
            if (time - delay < Duration || killed) return;
            complete = true;
            onComplete?.Invoke();
        }

        public void Kill(bool complete = false)
        {
            if (complete) Goto(float.MaxValue);
            killed = true;
        }
    }

    public class Tweener : Tween
    {
        readonly Transform target;
        readonly float duration;
        readonly Func<Action<float>> startup;
        readonly Action<float> setFrom;
        Action<float> apply;

        // startup reads the start value when the tween starts and returns what applies a progress.
        internal Tweener(Transform target, float duration, Func<Action<float>> startup, Action<float> setFrom = null)
        {
            this.target = target;
            this.duration = duration;
            this.startup = startup;
            this.setFrom = setFrom;
        }

        internal override float Duration => duration;

        internal override void Render(float time)
        {
            if (target == null)
            {
                killed = true;
                return;
            }
            apply ??= startup();
            apply(Evaluate(duration <= 0 ? 1 : time / duration));
        }

        float Evaluate(float k) => ease switch
        {
            Ease.OutQuad => 1 - (1 - k) * (1 - k),
            Ease.OutBack => 1 + 2.70158f * MathF.Pow(k - 1, 3) + 1.70158f * MathF.Pow(k - 1, 2),
            Ease.OutExpo => k >= 1 ? 1 : 1 - MathF.Pow(2, -10 * k),
            _ => k
        };

        // Goes from the given value to the end value instead; the target takes it at once.
        public Tweener From(float fromValue)
        {
            setFrom(fromValue);
            return this;
        }
    }

    public class Sequence : Tween
    {
        readonly List<(float at, Tween tween)> items = new();
        float duration, lastAt;

        internal override float Duration => duration;

        public Sequence Append(Tween t) => Insert(duration, t);

        public Sequence Join(Tween t) => Insert(lastAt, t);

        Sequence Insert(float at, Tween t)
        {
            DOTween.active.Remove(t);
            items.Add((at, t));
            lastAt = at;
            duration = Math.Max(duration, at + t.delay + t.Duration);
            return this;
        }

        internal override void Render(float time)
        {
            foreach (var (at, tween) in items)
                if (time >= at) tween.Goto(time - at);
        }
    }

    sealed class WaitForCompletionInstruction : CustomYieldInstruction
    {
        readonly Tween tween;
        public WaitForCompletionInstruction(Tween tween) => this.tween = tween;
        public override bool keepWaiting => !tween.complete && !tween.killed;
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
        /// <summary>
        /// The flag is ignored in this stub, while DOTween's SetUpdate makes the tween run
        /// independently of Unity's time scale.
        /// </summary>
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween => t;
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
        public static CustomYieldInstruction WaitForCompletion(this Tween t) => new WaitForCompletionInstruction(t);
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration) =>
            DOTween.Add(new Tweener(target, duration, () =>
            {
                var start = target.localScale;
                return k => target.localScale = Vector3.LerpUnclamped(start, endValue, k);
            }, v => target.localScale = Vector3.one * v));

        public static Tweener DOScale(this Transform target, float endValue, float duration) => target.DOScale(Vector3.one * endValue, duration);

        public static Tweener DOLocalRotateQuaternion(this Transform target, Quaternion endValue, float duration) =>
            DOTween.Add(new Tweener(target, duration, () =>
            {
                var a = target.localRotation;
                var sign = a.x * endValue.x + a.y * endValue.y + a.z * endValue.z + a.w * endValue.w < 0 ? -1 : 1;
                return k =>
                {
                    var q = new Quaternion(a.x + (sign * endValue.x - a.x) * k, a.y + (sign * endValue.y - a.y) * k,
                        a.z + (sign * endValue.z - a.z) * k, a.w + (sign * endValue.w - a.w) * k);
                    var length = MathF.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
                    target.localRotation = new Quaternion(q.x / length, q.y / length, q.z / length, q.w / length);
                };
            }));
    }
}
