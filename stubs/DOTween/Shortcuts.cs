// Stands in for the DOTween tween library's shortcuts (DG.Tweening: ShortcutExtensions, 43 and 46): each tweens from the target's value when it starts.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        internal static Tweener To(UnityEngine.Object target, float duration, Func<Vector3> get, Action<Vector3> set, Vector3 end)
        {
            Vector3 start = Vector3.zero;
            return new Tweener(target, duration, () => start = get(), f => set(Vector3.LerpUnclamped(start, end, f)));
        }

        internal static Tweener To(UnityEngine.Object target, float duration, Func<Color> get, Action<Color> set, Func<Color, Color> end)
        {
            Color start = default(Color), to = default(Color);
            return new Tweener(target, duration, () => to = end(start = get()), f => set(Color.Lerp(start, to, f)));
        }

        public static Tweener DOFade(this AudioSource target, float endValue, float duration)
        {
            float start = 0;
            return new Tweener(target, duration, () => start = target.volume, f => target.volume = start + (endValue - start) * f);
        }

        public static Tweener DOColor(this Material target, Color endValue, float duration)
        {
            return To(target, duration, () => target.color, c => target.color = c, c => endValue);
        }

        public static Tweener DOFade(this Material target, float endValue, float duration)
        {
            return To(target, duration, () => target.color, c => target.color = c, c => new Color(c.r, c.g, c.b, endValue));
        }

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return To(target, duration, () => target.position, v => target.position = v, endValue);
        }

        public static Tweener DOMoveX(this Transform target, float endValue, float duration)
        {
            float start = 0;
            return new Tweener(target, duration, () => start = target.position.x, f =>
            {
                Vector3 p = target.position;
                p.x = start + (endValue - start) * f;
                target.position = p;
            });
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping)
        {
            // The snapping argument is ignored, so positions stay fractional; in DOTween, true
            // rounds the tweened values to whole numbers.
            return To(target, duration, () => target.localPosition, v => target.localPosition = v, endValue);
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            float start = 0;
            return new Tweener(target, duration, () => start = target.localPosition.y, f =>
            {
                Vector3 p = target.localPosition;
                p.y = start + (endValue - start) * f;
                target.localPosition = p;
            });
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return To(target, duration, () => target.localScale, v => target.localScale = v, endValue);
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        // Swings vibrato times about the start, dying away, and ends on the start; elasticity scales the swings back.
        static Tweener Punch(Transform target, float duration, Func<Vector3> get, Action<Vector3> set, Vector3 punch, int vibrato, float elasticity)
        {
            Vector3 start = Vector3.zero;
            int swings = Math.Max(1, vibrato);
            return new Tweener(target, duration, () => start = get(), f =>
            {
                float wave = (float)Math.Sin(Math.PI * swings * f) * (1 - f);
                set(start + punch * (wave < 0 ? wave * elasticity : wave));
            });
        }

        public static Tweener DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato, float elasticity)
        {
            return Punch(target, duration, () => target.localScale, v => target.localScale = v, punch, vibrato, elasticity);
        }

        public static Tweener DOPunchRotation(this Transform target, Vector3 punch, float duration, int vibrato, float elasticity)
        {
            return Punch(target, duration, () => target.localEulerAngles, v => target.localEulerAngles = v, punch, vibrato, elasticity);
        }

        // Straight lines from the start through the points, at an even speed.
        public static Tweener DOPath(this Transform target, Vector3[] path, float duration, PathType pathType, PathMode pathMode, int resolution)
        {
            Vector3[] points = new Vector3[path.Length + 1];
            float[] lengths = new float[points.Length];
            return new Tweener(target, duration, () =>
            {
                points[0] = target.position;
                path.CopyTo(points, 1);
                for (int i = 1; i < points.Length; i++)
                    lengths[i] = lengths[i - 1] + Vector3.Distance(points[i - 1], points[i]);
            }, f =>
            {
                float along = f * lengths[lengths.Length - 1];
                int i = 1;
                while (i < points.Length - 1 && lengths[i] < along)
                    i++;
                float segment = lengths[i] - lengths[i - 1];
                target.position = Vector3.LerpUnclamped(points[i - 1], points[i], segment > 0 ? (along - lengths[i - 1]) / segment : 1);
            });
        }

        // Turns speed times a second about the axis through the start (the scripts pass z), the radius growing by
        // frequency per degree turned for the first half and shrinking back to the start for the second.
        public static Tweener DOSpiral(this Transform target, float duration, Vector3? axis, SpiralMode mode, float speed, float frequency, float depth, bool snapping)
        {
            Vector3 start = Vector3.zero;
            return new Tweener(target, duration, () => start = target.localPosition, f =>
            {
                // The axis, depth and snapping arguments are ignored, so the spiral always lies in
                // the local x-y plane with no movement along an axis. DOTween turns about the
                // given axis and advances along it by depth.
                float degrees = 360 * speed * duration * f;
                float radius = frequency * 360 * speed * duration * Math.Min(f, 1 - f);
                float a = degrees * Mathf.Deg2Rad;
                target.localPosition = start + new Vector3(Mathf.Cos(a), Mathf.Sin(a)) * radius;
            });
        }
    }

    public static class ShortcutExtensions43
    {
        public static Tweener DOColor(this SpriteRenderer target, Color endValue, float duration)
        {
            return ShortcutExtensions.To(target, duration, () => target.color, c => target.color = c, c => endValue);
        }
    }

    public static class ShortcutExtensions46
    {
        public static Tweener DOColor(this Image target, Color endValue, float duration)
        {
            return ShortcutExtensions.To(target, duration, () => target.color, c => target.color = c, c => endValue);
        }
    }
}
