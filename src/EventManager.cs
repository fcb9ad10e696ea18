using System;
using System.Collections.Generic;
using UnityEngine.Events;

/// <summary>
/// Typed game events. A broadcast calls every listener of its event type whose argument type is
/// the broadcast's; listeners of another argument type are skipped.
/// </summary>
public class EventManager : SingletonBase<EventManager>
{
    private readonly Dictionary<GameEventType, List<Delegate>> m_Listeners = new Dictionary<GameEventType, List<Delegate>>();

    public void AddListener<T>(GameEventType type, UnityAction<T> listener)
    {
        if (listener == null)
        {
            return;
        }
        if (!m_Listeners.TryGetValue(type, out List<Delegate> list))
        {
            list = new List<Delegate>();
            m_Listeners.Add(type, list);
        }
        list.Add(listener);
    }

    public void BroadCastEvent<T>(GameEventType type, T arg)
    {
        if (!m_Listeners.TryGetValue(type, out List<Delegate> list))
        {
            return;
        }
        // Listeners added while broadcasting hear the next broadcast, not this one.
        int count = list.Count;
        for (int i = 0; i < count; i++)
        {
            if (list[i] is UnityAction<T> listener)
            {
                listener(arg);
            }
        }
    }
}
