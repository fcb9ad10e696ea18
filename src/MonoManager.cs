using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs update and fixed-update listeners for plain classes, and hosts their coroutines.
/// A listener may remove itself while the listeners run.
/// </summary>
public class MonoManager : MonoSingleton<MonoManager>
{
    private readonly List<Action> m_UpdateListeners = new List<Action>();
    private readonly List<Action> m_FixedUpdateListeners = new List<Action>();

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
        // Runs over a copy, so removals made by the listeners don't disturb this run.
        foreach (Action listener in m_UpdateListeners.ToArray())
        {
            listener();
        }
    }

    private void FixedUpdate()
    {
        foreach (Action listener in m_FixedUpdateListeners.ToArray())
        {
            listener();
        }
    }
}
