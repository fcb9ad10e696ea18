using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs update and fixed-update listeners for plain classes, and hosts their coroutines.
/// A listener may add or remove listeners (itself included) while the listeners run.
/// </summary>
public class MonoManager : MonoSingleton<MonoManager>
{
    private readonly ListenerList m_UpdateListeners = new ListenerList();
    private readonly ListenerList m_FixedUpdateListeners = new ListenerList();

    public void AddUpdateListener(Action listener)
    {
        m_UpdateListeners.Add(listener);
    }

    public void RemoveUpdateListener(Action listener)
    {
        m_UpdateListeners.Remove(listener);
    }

    public void AddFixedUpdateListener(Action listener)
    {
        m_FixedUpdateListeners.Add(listener);
    }

    public void RemoveFixedUpdateListener(Action listener)
    {
        m_FixedUpdateListeners.Remove(listener);
    }

    private void Update()
    {
        m_UpdateListeners.Run();
    }

    private void FixedUpdate()
    {
        m_FixedUpdateListeners.Run();
    }

    /// <summary>
    /// Listeners added during a run wait for the next run; a listener removed during a run is not
    /// called after its removal.
    /// </summary>
    private sealed class ListenerList
    {
        private readonly List<Action> m_Listeners = new List<Action>();
        private int m_Index = -1;
        private int m_Count;

        public void Add(Action listener)
        {
            if (listener != null)
            {
                m_Listeners.Add(listener);
            }
        }

        public void Remove(Action listener)
        {
            int index = m_Listeners.IndexOf(listener);
            if (index < 0)
            {
                return;
            }
            m_Listeners.RemoveAt(index);
            // Keeps the running loop on the next listener it has not called yet.
            if (index <= m_Index)
            {
                m_Index--;
            }
            if (index < m_Count)
            {
                m_Count--;
            }
        }

        public void Run()
        {
            m_Count = m_Listeners.Count;
            for (m_Index = 0; m_Index < m_Count; m_Index++)
            {
                try
                {
                    m_Listeners[m_Index]();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
            m_Index = -1;
            m_Count = 0;
        }
    }
}
