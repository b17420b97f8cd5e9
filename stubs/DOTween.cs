// A small working replacement for DOTween (namespace DG.Tweening), which no registry here serves.
// Written from what the game's scripts in src/ call: real tweens, advanced by the host's frames. A tween
// takes its start value when it starts (after its delay), eases from there to the end value over its
// duration, then ends.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public enum Ease { OutQuad, Linear, InOutSine, OutCubic }

    public enum PathType { Linear, CatmullRom }

    public enum PathMode { Full3D }

    public class Tween
    {
        internal object target;
        internal float duration, delay, elapsed, lookAhead;
        internal int loops = 1;
        internal Ease ease = Ease.OutQuad;
        // Called as the tween starts: takes the start value and gives what sets the value at a point 0..1.
        internal Func<Action<float>> begin;
        Action<float> apply;

        public Tween SetEase(Ease ease)
        {
            this.ease = ease;
            return this;
        }

        // -1 loops for ever.
        public Tween SetLoops(int loops)
        {
            this.loops = loops;
            return this;
        }

        public Tween SetDelay(float delay)
        {
            this.delay = delay;
            return this;
        }

        // Faces along the path, looking ahead by lookAhead of it.
        public Tween SetLookAt(float lookAhead, Vector3 forwardDirection)
        {
            this.lookAhead = lookAhead;
            return this;
        }

        // False once the tween has ended.
        internal bool Step(float deltaTime)
        {
            if (delay > 0)
            {
                delay -= deltaTime;
                return true;
            }
            apply ??= begin();
            elapsed += deltaTime;
            float t = duration > 0 ? Math.Min(elapsed / duration, 1) : 1;
            apply(ease switch
            {
                Ease.Linear => t,
                Ease.InOutSine => (1 - MathF.Cos(MathF.PI * t)) / 2,
                Ease.OutCubic => 1 - MathF.Pow(1 - t, 3),
                _ => 1 - (1 - t) * (1 - t),
            });
            if (t < 1) return true;
            elapsed = 0;
            return loops == -1 || --loops > 0;
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> tweens = new List<Tween>();

        public static bool IsTweening(object target) => tweens.Any(t => t.target == target);

        internal static Tween To(object target, float duration, Func<Action<float>> begin)
        {
            var tween = new Tween { target = target, duration = duration, begin = begin };
            tweens.Add(tween);
            return tween;
        }

        internal static void Update(float deltaTime)
        {
            foreach (Tween t in tweens.ToList())
            {
                if (tweens.Contains(t) && !t.Step(deltaTime)) tweens.Remove(t);
            }
        }
    }

    public static class ShortcutExtensions
    {
        public static Tween DOScale(this Transform target, Vector3 endValue, float duration) => DOTween.To(target, duration, () =>
        {
            Vector3 start = target.localScale;
            return p => target.localScale = Vector3.Lerp(start, endValue, p);
        });

        public static Tween DOScaleY(this Transform target, float endValue, float duration) => target.DOScale(new Vector3(target.localScale.x, endValue, target.localScale.z), duration);

        public static Tween DOMoveY(this Transform target, float endValue, float duration) => DOTween.To(target, duration, () =>
        {
            float start = target.position.y;
            return p => target.position = new Vector3(target.position.x, start + (endValue - start) * p, target.position.z);
        });

        public static Tween DOLocalMoveY(this Transform target, float endValue, float duration) => DOTween.To(target, duration, () =>
        {
            float start = target.localPosition.y;
            return p => target.localPosition.y = start + (endValue - start) * p;
        });

        public static Tween DOLocalMoveZ(this Transform target, float endValue, float duration, bool snapping) => DOTween.To(target, duration, () =>
        {
            float start = target.localPosition.z;
            return p => target.localPosition.z = start + (endValue - start) * p;
        });

        public static Tween DORotate(this Transform target, Vector3 endValue, float duration) => DOTween.To(target, duration, () =>
        {
            Quaternion start = target.rotation;
            return p => target.rotation = Quaternion.Slerp(start, Quaternion.Euler(endValue), p);
        });

        // Linear: through the points at constant speed.
        public static Tween DOPath(this Transform target, Vector3[] path, float duration, PathType pathType, PathMode pathMode, int resolution)
        {
            Tween tween = null;
            return tween = DOTween.To(target, duration, () =>
            {
                Vector3[] points = path.Prepend(target.position).ToArray();
                float[] lengths = points.Skip(1).Select((point, i) => (point - points[i]).magnitude).ToArray();
                Func<float, Vector3> at = p =>
                {
                    float distance = p * lengths.Sum();
                    int i = 0;
                    for (; i < lengths.Length - 1 && distance > lengths[i]; i++) distance -= lengths[i];
                    return Vector3.Lerp(points[i], points[i + 1], lengths[i] > 0 ? Math.Min(distance / lengths[i], 1) : 1);
                };
                return p => Place(target, tween, at, p, false);
            });
        }

        // CatmullRom: a smooth curve through the local points.
        public static Tween DOLocalPath(this Transform target, Vector3[] path, float duration, PathType pathType)
        {
            Tween tween = null;
            return tween = DOTween.To(target, duration, () =>
            {
                Vector3[] points = path.Prepend(target.localPosition).ToArray();
                Func<float, Vector3> at = p =>
                {
                    int n = points.Length - 1, i = Math.Min((int)(p * n), n - 1);
                    float t = p * n - i;
                    Vector3 p0 = points[Math.Max(i - 1, 0)], p1 = points[i], p2 = points[i + 1], p3 = points[Math.Min(i + 2, n)];
                    return 0.5f * (2 * p1 + (p2 - p0) * t + (2 * p0 - 5 * p1 + 4 * p2 - p3) * (t * t) + (3 * p1 - p0 - 3 * p2 + p3) * (t * t * t));
                };
                return p => Place(target, tween, at, p, true);
            });
        }

        static void Place(Transform target, Tween tween, Func<float, Vector3> at, float p, bool local)
        {
            Vector3 now = at(p);
            if (local) target.localPosition = now;
            else target.position = now;
            Vector3 ahead = at(Math.Min(p + tween.lookAhead, 1)) - now;
            if (tween.lookAhead > 0 && ahead.magnitude > 1e-4f) target.rotation = Quaternion.LookRotation(ahead);
        }

        // Types the text out character by character.
        public static Tween DOText(this Text target, string endValue, float duration, bool richTextEnabled) =>
            DOTween.To(target, duration, () => p => target.text = endValue.Substring(0, (int)MathF.Round(endValue.Length * p)));

        public static Tween DOFade(this AudioSource target, float endValue, float duration) => DOTween.To(target, duration, () =>
        {
            float start = target.volume;
            return p => target.volume = start + (endValue - start) * p;
        });

        public static void DOKill(this Component target) => DOTween.tweens.RemoveAll(t => t.target == (object)target);
    }
}
