// Skeleton: throwaway declarations so the build compiles while the real code is written (owner: tween). Delete as the real code lands.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
#pragma warning disable
namespace DG.Tweening
{
    public abstract class Tween
    {
        public float timeScale;
    }
    public abstract class Tweener : Tween
    {
    }
    public sealed class Sequence : Tween
    {
    }
    public delegate void TweenCallback();
    public class DOTween
    {
        public static bool defaultTimeScaleIndependent;
        public static Sequence Sequence() { throw null; }
    }
    public enum LoopType
    {
        Restart,
        Yoyo,
    }
    public enum Ease
    {
        Linear,
        InOutSine,
        InOutQuad,
        InQuint,
        InBack,
        InOutElastic,
    }
    public enum PathType
    {
        Linear,
    }
    public enum PathMode
    {
        Full3D,
    }
    public enum SpiralMode
    {
        ExpandThenContract,
    }
    public static class TweenSettingsExtensions
    {
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween { throw null; }
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { throw null; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { throw null; }
        public static T OnStart<T>(this T t, TweenCallback action) where T : Tween { throw null; }
        public static T OnStepComplete<T>(this T t, TweenCallback action) where T : Tween { throw null; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { throw null; }
        public static Sequence Append(this Sequence s, Tween t) { throw null; }
    }
    public static class TweenExtensions
    {
        public static void Complete(this Tween t) { }
        public static void Kill(this Tween t, bool complete = false) { }
        public static T Play<T>(this T t) where T : Tween { throw null; }
    }
    public static class ShortcutExtensions
    {
        public static Tweener DOFade(this AudioSource target, float endValue, float duration) { throw null; }
        public static Tweener DOColor(this Material target, Color endValue, float duration) { throw null; }
        public static Tweener DOFade(this Material target, float endValue, float duration) { throw null; }
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration) { throw null; }
        public static Tweener DOMoveX(this Transform target, float endValue, float duration) { throw null; }
        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping) { throw null; }
        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration) { throw null; }
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration) { throw null; }
        public static Tweener DOScale(this Transform target, float endValue, float duration) { throw null; }
        public static Tweener DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato, float elasticity) { throw null; }
        public static Tweener DOPunchRotation(this Transform target, Vector3 punch, float duration, int vibrato, float elasticity) { throw null; }
        public static Tweener DOPath(this Transform target, Vector3[] path, float duration, PathType pathType, PathMode pathMode, int resolution) { throw null; }
        public static Tweener DOSpiral(this Transform target, float duration, Vector3? axis, SpiralMode mode, float speed, float frequency, float depth, bool snapping) { throw null; }
    }
    public static class ShortcutExtensions43
    {
        public static Tweener DOColor(this SpriteRenderer target, Color endValue, float duration) { throw null; }
    }
    public static class ShortcutExtensions46
    {
        public static Tweener DOColor(this Image target, Color endValue, float duration) { throw null; }
    }
}
