// Stand-in for the Unity engine: coroutines, yield instructions, async operations and Invoke timers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>Base of the objects a coroutine can yield.</summary>
    public class YieldInstruction
    {
    }

    /// <summary>Resumes the coroutine once Time.time has advanced by the given seconds.</summary>
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;

        public WaitForSeconds(float seconds)
        {
            m_Seconds = seconds;
        }
    }

    /// <summary>An operation that finishes later; a coroutine yielding it resumes once isDone.</summary>
    public class AsyncOperation : YieldInstruction
    {
        /// <summary>
        /// Only the done flag is modelled here; Unity's AsyncOperation also exposes progress,
        /// priority, allowSceneActivation and a completed event, which this stub lacks.
        /// </summary>
        private volatile bool m_IsDone;

        internal AsyncOperation(bool done)
        {
            m_IsDone = done;
        }

        public bool isDone
        {
            get { return IsDone(); }
        }

        internal virtual bool IsDone()
        {
            return m_IsDone;
        }
    }

    /// <summary>A running coroutine, as returned by StartCoroutine. Yielding it waits until it ends.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour m_Owner;
        private readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        private object m_Wait;
        private int m_WaitFrame;
        private float m_ResumeTime;
        internal bool m_Finished;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            m_Owner = owner;
            m_Stack.Push(routine);
        }

        internal void Finish()
        {
            m_Finished = true;
            m_Stack.Clear();
            m_Wait = null;
        }

        /// <summary>Runs the routine (and nested routines) up to the next yield that has to wait.</summary>
        internal void Step()
        {
            while (!m_Finished && m_Stack.Count > 0)
            {
                IEnumerator top = m_Stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e, m_Owner);
                    Finish();
                    return;
                }
                if (m_Finished)
                {
                    return;
                }
                if (!moved)
                {
                    m_Stack.Pop();
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator nested)
                {
                    m_Stack.Push(nested);
                    continue;
                }
                m_Wait = current;
                m_WaitFrame = Time.s_FrameCount;
                if (current is WaitForSeconds wait)
                {
                    m_ResumeTime = Time.time + wait.m_Seconds;
                }
                return;
            }
            Finish();
        }

        /// <summary>Whether what it yielded is over; never in the frame it yielded.</summary>
        internal bool IsReady()
        {
            if (Time.s_FrameCount <= m_WaitFrame)
            {
                return false;
            }
            if (m_Wait is WaitForSeconds)
            {
                return Time.time >= m_ResumeTime;
            }
            if (m_Wait is AsyncOperation operation)
            {
                return operation.isDone;
            }
            if (m_Wait is Coroutine other)
            {
                return other.m_Finished;
            }
            // Any other yielded value resumes on the next frame's coroutine pass after Update;
            // that matches Unity for null, but Unity resumes WaitForEndOfFrame at the end of the
            // same frame and WaitForFixedUpdate after the next FixedUpdate.
            return true;
        }
    }

    /// <summary>Runs the coroutines and Invoke timers of all behaviours, once per frame after Update.</summary>
    internal static class CoroutineRunner
    {
        private struct InvokeTimer
        {
            public MonoBehaviour Owner;
            public MethodInfo Method;
            public float Time;
        }

        private static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        private static readonly List<InvokeTimer> s_Invokes = new List<InvokeTimer>();

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            var coroutine = new Coroutine(owner, routine);
            s_Coroutines.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }

        internal static void StopAll(MonoBehaviour owner)
        {
            foreach (Coroutine coroutine in s_Coroutines)
            {
                if (ReferenceEquals(coroutine.m_Owner, owner))
                {
                    coroutine.Finish();
                }
            }
        }

        internal static void Invoke(MonoBehaviour owner, string methodName, float delay)
        {
            MethodInfo method = Scene.FindMethod(owner.GetType(), methodName);
            if (method == null)
            {
                Debug.LogError("Trying to Invoke method: " + owner.GetType().Name + "." + methodName + " couldn't be called.");
                return;
            }
            s_Invokes.Add(new InvokeTimer { Owner = owner, Method = method, Time = UnityEngine.Time.time + delay });
        }

        internal static void CancelInvokes(MonoBehaviour owner)
        {
            s_Invokes.RemoveAll(timer => ReferenceEquals(timer.Owner, owner));
        }

        internal static void TickCoroutines()
        {
            foreach (Coroutine coroutine in s_Coroutines.ToArray())
            {
                if (coroutine.m_Finished)
                {
                    continue;
                }
                MonoBehaviour owner = coroutine.m_Owner;
                if (owner.m_Destroyed || owner.m_GameObject == null || !owner.m_GameObject.m_HierarchyActive)
                {
                    coroutine.Finish();
                    continue;
                }
                if (coroutine.IsReady())
                {
                    coroutine.Step();
                }
            }
            s_Coroutines.RemoveAll(coroutine => coroutine.m_Finished);
        }

        internal static void TickInvokes()
        {
            float now = UnityEngine.Time.time;
            List<InvokeTimer> due = s_Invokes.FindAll(timer => timer.Time <= now);
            s_Invokes.RemoveAll(timer => timer.Time <= now);
            foreach (InvokeTimer timer in due)
            {
                if (timer.Owner.m_Destroyed)
                {
                    continue;
                }
                try
                {
                    timer.Method.Invoke(timer.Owner, BindingFlags.DoNotWrapExceptions, null, null, null);
                }
                catch (Exception e)
                {
                    Debug.LogException(e, timer.Owner);
                }
            }
        }

        internal static void Clear()
        {
            foreach (Coroutine coroutine in s_Coroutines)
            {
                coroutine.Finish();
            }
            s_Coroutines.Clear();
            s_Invokes.Clear();
        }
    }
}
