// Stands in for the DOTween tween library (DG.Tweening): tweens, sequences, settings and callbacks, advanced by the engine stand-in's frame loop.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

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
        OutQuad,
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

    public abstract class Tween
    {
        public float timeScale = 1;
        internal float delay, waited;
        internal int loops = 1;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;
        internal TweenCallback onStart, onStepComplete, onComplete;
        internal bool started, finished, killed, nested;
        internal readonly bool unscaled = DOTween.defaultTimeScaleIndependent;

        protected Tween()
        {
            DOTween.Add(this);
        }

        // Moves the tween on by dt; gives back the time left over once it has finished, -1 while it runs.
        internal float Advance(float dt)
        {
            if (killed)
                return 0;
            float scaled = dt * timeScale;
            if (waited < delay)
            {
                waited += scaled;
                if (waited < delay)
                    return -1;
                scaled = waited - delay;
            }
            if (!Start())
                return 0;
            float left = Run(scaled);
            return left < 0 ? -1 : timeScale > 0 ? left / timeScale : 0;
        }

        bool Start()
        {
            if (!started)
            {
                started = true;
                if (!Begin())
                {
                    Stop();
                    return false;
                }
                if (onStart != null)
                    onStart();
            }
            return !killed;
        }

        internal void End()
        {
            if (killed || !Start())
                return;
            JumpToEnd();
            if (!killed)
                Finish();
        }

        internal void Finish()
        {
            finished = true;
            if (onComplete != null)
                onComplete();
            Stop();
        }

        internal virtual void Stop()
        {
            killed = true;
        }

        protected abstract bool Begin();
        protected abstract float Run(float dt);
        protected abstract void JumpToEnd();
    }

    public class Tweener : Tween
    {
        readonly UnityEngine.Object target;
        readonly float duration;
        readonly Action begin;
        readonly Action<float> apply;
        float position;
        int steps;

        internal Tweener(UnityEngine.Object target, float duration, Action begin, Action<float> apply)
        {
            this.target = target;
            this.duration = duration;
            this.begin = begin;
            this.apply = apply;
        }

        protected override bool Begin()
        {
            if (target == null)
                return false;
            begin();
            return true;
        }

        protected override float Run(float dt)
        {
            if (target == null)
            {
                Stop();
                return 0;
            }
            position += dt;
            if (duration <= 0)
            {
                Set(1);
                Finish();
                return position;
            }
            int done = (int)(position / duration);
            while (steps < done)
            {
                steps++;
                Set(StepEnd(steps - 1));
                if (onStepComplete != null)
                    onStepComplete();
                if (killed)
                    return 0;
                if (loops >= 0 && steps >= Math.Max(loops, 1))
                {
                    Finish();
                    return position - steps * duration;
                }
            }
            float f = position / duration - steps;
            Set(loopType == LoopType.Yoyo && steps % 2 == 1 ? 1 - f : f);
            return -1;
        }

        protected override void JumpToEnd()
        {
            if (target != null)
                Set(loops > 0 ? StepEnd(loops - 1) : 1);
        }

        float StepEnd(int step)
        {
            return loopType == LoopType.Yoyo && step % 2 == 1 ? 0 : 1;
        }

        void Set(float f)
        {
            apply(Eases.Evaluate(ease, f));
        }
    }

    public sealed class Sequence : Tween
    {
        internal readonly List<Tween> steps = new List<Tween>();
        int current;

        protected override bool Begin()
        {
            return true;
        }

        protected override float Run(float dt)
        {
            // Loops and ease set on a Sequence are not applied here: the steps play once, each
            // with its own ease. DOTween repeats and eases a whole sequence.
            while (current < steps.Count)
            {
                Tween step = steps[current];
                float left = step.Advance(dt);
                if (killed)
                    return 0;
                if (left < 0)
                    return -1;
                // A step that stopped without finishing lost its target: the sequence stops with it.
                if (!step.finished)
                {
                    Stop();
                    return 0;
                }
                current++;
                dt = left;
            }
            Finish();
            return dt;
        }

        protected override void JumpToEnd()
        {
            while (current < steps.Count && !killed)
                steps[current++].End();
        }

        internal override void Stop()
        {
            base.Stop();
            foreach (Tween step in steps)
                step.killed = true;
        }
    }

    public class DOTween
    {
        public static bool defaultTimeScaleIndependent;
        static readonly List<Tween> running = new List<Tween>();
        static bool hooked;

        public static Sequence Sequence()
        {
            return new Sequence();
        }

        internal static void Add(Tween t)
        {
            if (!hooked)
            {
                hooked = true;
                Engine.OnFrame += Update;
                Engine.OnReset += Clear;
            }
            running.Add(t);
        }

        static void Update(float deltaTime, float unscaledDeltaTime)
        {
            foreach (Tween t in running.ToArray())
            {
                if (t.killed || t.nested)
                    continue;
                try
                {
                    t.Advance(t.unscaled ? unscaledDeltaTime : deltaTime);
                }
                catch (Exception e)
                {
                    // As the library's safe mode: the faulty tween is dropped and the others go on.
                    Debug.LogError(e);
                    t.Stop();
                }
            }
            running.RemoveAll(t => t.killed || t.nested);
        }

        static void Clear()
        {
            foreach (Tween t in running)
                t.Stop();
            running.Clear();
            defaultTimeScaleIndependent = false;
        }
    }

    static class Eases
    {
        internal static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InOutSine: return -0.5f * ((float)Math.Cos(Math.PI * t) - 1);
                case Ease.InOutQuad: return t < 0.5f ? 2 * t * t : -1 + (4 - 2 * t) * t;
                case Ease.InQuint: return t * t * t * t * t;
                case Ease.InBack: return t * t * (2.70158f * t - 1.70158f);
                case Ease.InOutElastic:
                    if (t <= 0 || t >= 1)
                        return t <= 0 ? 0 : 1;
                    double s = Math.Sin((20 * t - 11.125) * (2 * Math.PI / 4.5));
                    return (float)(t < 0.5f ? -Math.Pow(2, 20 * t - 10) * s / 2 : Math.Pow(2, -20 * t + 10) * s / 2 + 1);
                default: return -t * (t - 2);
            }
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

        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.delay = delay;
            return t;
        }

        public static T OnStart<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onStart = action;
            return t;
        }

        public static T OnStepComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onStepComplete = action;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        // The tween plays after the ones appended before it.
        public static Sequence Append(this Sequence s, Tween t)
        {
            t.nested = true;
            s.steps.Add(t);
            return s;
        }
    }

    public static class TweenExtensions
    {
        public static void Complete(this Tween t)
        {
            if (t != null)
                t.End();
        }

        public static void Kill(this Tween t, bool complete = false)
        {
            if (t == null)
                return;
            if (complete)
                t.End();
            t.Stop();
        }

        // Tweens play as soon as they are made.
        public static T Play<T>(this T t) where T : Tween
        {
            return t;
        }
    }
}
