/*
 * Double-buffered queue: Add appends to the active list under a lock, and Get points Add at the
 * other list and returns the filled one.
 */
using System.Collections.Generic;

namespace VELBEVEX.Timers
{
    public class BufferingQueue<T>
    {
        public int Count
        {
            get
            {
                return queue[idx].Count;
            }
        }

        private List<T>[] queue = new[] { new List<T>(), new List<T>() };
        private int idx;

        /// <summary>
        /// Static, so one lock is shared by every instance with the same T.
        /// </summary>
        private static readonly object _lock = new object();

        public void Add(T info)
        {
            lock (_lock)
            {
                queue[idx].Add(info);
            }
        }

        public void Add(List<T> infos)
        {
            lock (_lock)
            {
                for (int i = 0; i < infos.Count; i++)
                {
                    queue[idx].Add(infos[i]);
                }
            }
        }

        public List<T> Get()
        {
            var filled = idx;
            var next = idx ^ 1;

            // This empties the list the previous Get returned, so each result holds only until the
            // next Get: Add a, b; Get returns [a, b]; Add c; Get clears [a, b] and returns [c].
            queue[next].Clear();

            lock (_lock)
            {
                idx = next;
            }

            return queue[filled];
        }
    }
}
