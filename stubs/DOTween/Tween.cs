// Replaces DOTween: the tween base class, the value tweener, easing and the delegate types.
using System;
using DG.Tweening.Core;

namespace DG.Tweening
{
    /// <summary>Callback run when a tween completes.</summary>
    public delegate void TweenCallback();

    /// <summary>Easing curves applied to a tweener's progress.</summary>
    public enum Ease
    {
        Linear,
        OutQuad,
    }

    /// <summary>
    /// A running animation. Tweens play by themselves when created, advance by Time.deltaTime on
    /// the engine's frames, and are killed after completing unless SetAutoKill(false).
    /// </summary>
    public abstract class Tween
    {
        /// <summary>Run once when the tween lands on its end value.</summary>
        public TweenCallback onComplete;

        internal bool m_playing = true;
        internal bool m_killed;
        internal bool m_complete;
        internal bool m_autoKill = true;
        internal Sequence m_sequence;

        /// <summary>Resumes a paused tween; does nothing on a playing, completed or killed one.</summary>
        public void Play()
        {
            if (m_killed || m_complete || m_playing)
            {
                return;
            }
            m_playing = true;
            if (m_sequence == null)
            {
                DOTweenComponent.Add(this);
            }
        }

        /// <summary>Holds the tween where it is until Play.</summary>
        public void Pause()
        {
            m_playing = false;
        }

        /// <summary>Stops the tween where it is; no callback runs afterwards.</summary>
        public void Kill()
        {
            if (m_killed)
            {
                return;
            }
            m_killed = true;
            m_playing = false;
            DOTweenComponent.Remove(this);
            OnKill();
        }

        /// <summary>Advances by dt; returns the time left over once the tween completed.</summary>
        internal abstract float Step(float dt);

        /// <summary>Returns to the not-yet-started state (the start value is captured again).</summary>
        internal abstract void Reset();

        internal virtual void OnKill()
        {
        }

        protected void Complete()
        {
            m_complete = true;
            onComplete?.Invoke();
        }
    }

    /// <summary>Tweens one value of a target from where it is when the tween starts to an end value.</summary>
    public class Tweener : Tween
    {
        private readonly UnityEngine.Object m_target;
        private readonly float m_duration;
        private readonly Action m_capture;
        private readonly Action<float> m_apply;
        internal Ease m_ease = Ease.OutQuad;
        private bool m_started;
        private float m_elapsed;

        /// <param name="capture">Reads the start value; runs when the tween first advances.</param>
        /// <param name="apply">Writes the value for an eased progress; at 1 it must write the end value exactly.</param>
        internal Tweener(UnityEngine.Object target, float duration, Action capture, Action<float> apply)
        {
            m_target = target;
            m_duration = duration;
            m_capture = capture;
            m_apply = apply;
            DOTweenComponent.Add(this);
        }

        internal override float Step(float dt)
        {
            if (m_target == null)
            {
                // The target was destroyed: stop quietly.
                Kill();
                return 0f;
            }
            if (!m_started)
            {
                m_started = true;
                m_capture();
            }
            m_elapsed += dt;
            if (m_elapsed >= m_duration)
            {
                m_apply(1f);
                Complete();
                return m_elapsed - m_duration;
            }
            m_apply(Evaluate(m_elapsed / m_duration));
            return 0f;
        }

        internal override void Reset()
        {
            m_started = false;
            m_elapsed = 0f;
            m_complete = false;
        }

        private float Evaluate(float t)
        {
            switch (m_ease)
            {
                case Ease.OutQuad:
                    return 1f - (1f - t) * (1f - t);
                default:
                    return t;
            }
        }

        internal static float Lerp(float from, float to, float t)
        {
            return t >= 1f ? to : from + (to - from) * t;
        }

        internal static UnityEngine.Vector3 Lerp(UnityEngine.Vector3 from, UnityEngine.Vector3 to, float t)
        {
            if (t >= 1f)
            {
                return to;
            }
            return new UnityEngine.Vector3(Lerp(from.x, to.x, t), Lerp(from.y, to.y, t), Lerp(from.z, to.z, t));
        }
    }

    /// <summary>Chained settings for tweens.</summary>
    public static class TweenSettingsExtensions
    {
        public static Tweener SetEase(this Tweener t, Ease ease)
        {
            t.m_ease = ease;
            return t;
        }

        /// <summary>Plays the sequence this many times; -1 loops forever.</summary>
        public static Sequence SetLoops(this Sequence s, int loops)
        {
            s.m_loops = loops;
            return s;
        }

        /// <summary>Whether the tween is killed once it completes (true by default).</summary>
        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion) where T : Tween
        {
            t.m_autoKill = autoKillOnCompletion;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }
    }
}

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();

    public delegate void DOSetter<in T>(T pNewValue);
}
