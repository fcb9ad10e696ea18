// Replaces DOTween: sequences, which play their tweens one after another.
using System.Collections.Generic;
using DG.Tweening.Core;

namespace DG.Tweening
{
    /// <summary>Creates sequences.</summary>
    public static class DOTween
    {
        public static Sequence Sequence()
        {
            return new Sequence();
        }
    }

    /// <summary>
    /// Plays its tweens one after another, each starting from where its target is when it begins.
    /// A tween appended here is driven only by this sequence.
    /// </summary>
    public sealed class Sequence : Tween
    {
        private readonly List<Tween> m_tweens = new List<Tween>();
        internal int m_loops = 1;
        private int m_index;
        private int m_completedLoops;

        internal Sequence()
        {
            DOTweenComponent.Add(this);
        }

        public Sequence Append(Tween t)
        {
            DOTweenComponent.Remove(t);
            t.m_sequence = this;
            m_tweens.Add(t);
            return this;
        }

        internal override float Step(float dt)
        {
            int restarts = 0;
            while (true)
            {
                while (m_index < m_tweens.Count)
                {
                    Tween current = m_tweens[m_index];
                    if (!current.m_killed)
                    {
                        dt = current.Step(dt);
                    }
                    if (m_killed)
                    {
                        return 0f;
                    }
                    if (current.m_killed)
                    {
                        // A tween of ours was killed (e.g. its target was destroyed): stop too.
                        Kill();
                        return 0f;
                    }
                    if (!current.m_complete)
                    {
                        return 0f;
                    }
                    m_index++;
                }
                m_completedLoops++;
                if (m_loops >= 0 && m_completedLoops >= m_loops)
                {
                    Complete();
                    return dt;
                }
                RestartTweens();
                // At most one restart carries over in a step, so zero-length loops cannot spin.
                if (++restarts > 1)
                {
                    return 0f;
                }
            }
        }

        internal override void Reset()
        {
            m_complete = false;
            m_completedLoops = 0;
            RestartTweens();
        }

        internal override void OnKill()
        {
            foreach (Tween t in m_tweens)
            {
                t.Kill();
            }
        }

        private void RestartTweens()
        {
            m_index = 0;
            foreach (Tween t in m_tweens)
            {
                t.Reset();
            }
        }
    }
}
