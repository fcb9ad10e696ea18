using System;
using System.Collections.Generic;
using System.Diagnostics;
using UnityEngine;
using Debug = UnityEngine.Debug;

namespace Framework
{
    /// <summary>
    /// Stopwatches for timing start-up steps, delayed tasks on game time, and the Unix time that
    /// follows the server's clock once an HTTP date has been read.
    /// </summary>
    public class TimeManager : MonoSingleton<TimeManager>
    {
        /// <summary>
        /// Stopwatch ids used by AppEntry. GameRoot uses 1 and NetConnected 100.
        /// </summary>
        public enum EStops
        {
            Stop2 = 2,
            Stop3 = 3,
        }

        private sealed class NamedStopwatch
        {
            public string Name;
            public Stopwatch Watch;
        }

        private sealed class DelayTask
        {
            public ulong Id;
            public double EndTime;
            public Action Callback;
        }

        /// <summary>
        /// Guards m_Stopwatches, which worker threads reach through the (int, bool, string)
        /// overloads.
        /// </summary>
        private readonly object m_StopwatchLock = new object();
        private readonly Dictionary<int, NamedStopwatch> m_Stopwatches = new Dictionary<int, NamedStopwatch>();

        private ulong m_LastTaskId;
        private readonly List<DelayTask> m_Tasks = new List<DelayTask>();
        private readonly List<DelayTask> m_DueTasks = new List<DelayTask>();

        /// <summary>
        /// Server time minus local time, in seconds; 0 until the server time is known.
        /// </summary>
        private long m_ServerOffsetSec;

        /// <summary>
        /// Current Unix time in seconds, following the server's time once known.
        /// </summary>
        public long TimeStampSec
        {
            get { return DateTimeOffset.UtcNow.ToUnixTimeSeconds() + m_ServerOffsetSec; }
        }

        private void Awake()
        {
            new HttpUnixTimestamp().Init(StartCoroutine, StopCoroutine, OnServerTime).Start();
        }

        private void OnServerTime(long serverTime)
        {
            m_ServerOffsetSec = serverTime - DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            EventManager.Instance.BroadCastEvent(GameEventType.OnNetTimeChange, serverTime);
        }

        public void StartStopwatch(int id, string name)
        {
            StartStopwatch(id, false, name);
        }

        public void EndStopwatch(int id)
        {
            EndStopwatch(id, false, "");
        }

        public void EndStopwatch(int id, string text)
        {
            EndStopwatch(id, false, text);
        }

        /// <summary>
        /// Starts (or restarts) stopwatch id. isThread marks a call from a worker thread in the
        /// log.
        /// </summary>
        public void StartStopwatch(int id, bool isThread, string name)
        {
            lock (m_StopwatchLock)
            {
                m_Stopwatches[id] = new NamedStopwatch { Name = name, Watch = Stopwatch.StartNew() };
            }
        }

        /// <summary>
        /// Stops stopwatch id and logs its name, text and elapsed milliseconds.
        /// </summary>
        public void EndStopwatch(int id, bool isThread, string text)
        {
            NamedStopwatch stopwatch;
            lock (m_StopwatchLock)
            {
                if (!m_Stopwatches.TryGetValue(id, out stopwatch))
                {
                    return;
                }
                m_Stopwatches.Remove(id);
            }
            stopwatch.Watch.Stop();
            Debug.Log(string.Format("[Stopwatch {0}{1}] {2}{3} : {4} ms", id, isThread ? " thread" : "",
                stopwatch.Name, text, stopwatch.Watch.ElapsedMilliseconds));
        }

        /// <summary>
        /// Runs callback once, seconds of game time from now. Returns the id for DelTask.
        /// </summary>
        public ulong AddTask(Action callback, double seconds)
        {
            m_LastTaskId++;
            m_Tasks.Add(new DelayTask { Id = m_LastTaskId, EndTime = Time.time + seconds, Callback = callback });
            return m_LastTaskId;
        }

        /// <summary>
        /// Removes a pending task; false when it already ran or was never added.
        /// </summary>
        public bool DelTask(ulong id)
        {
            for (int i = 0; i < m_Tasks.Count; i++)
            {
                if (m_Tasks[i].Id == id)
                {
                    m_Tasks.RemoveAt(i);
                    return true;
                }
            }
            return false;
        }

        private void Update()
        {
            double now = Time.time;
            for (int i = 0; i < m_Tasks.Count; i++)
            {
                if (m_Tasks[i].EndTime <= now)
                {
                    m_DueTasks.Add(m_Tasks[i]);
                }
            }
            for (int i = 0; i < m_DueTasks.Count; i++)
            {
                DelayTask task = m_DueTasks[i];
                // A callback run before this one may have deleted it.
                if (!m_Tasks.Remove(task))
                {
                    continue;
                }
                task.Callback?.Invoke();
            }
            m_DueTasks.Clear();
        }
    }
}
