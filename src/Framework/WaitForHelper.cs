/*
 * Caches one WaitForSeconds per wait time, so coroutines waiting the same length share one object
 * instead of allocating each time.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Framework
{
    /// <summary>
    /// Hands back one cached WaitForSeconds per wait time.
    /// </summary>
    public class WaitForHelper : SingletonBase<WaitForHelper>
    {
        private readonly Dictionary<float, WaitForSeconds> m_WaitForSeconds = new Dictionary<float, WaitForSeconds>();

        public WaitForSeconds GetWaitForSecond(float seconds)
        {
            // Keys are exact floats, so 0.1f and a computed 0.1000001f get separate entries.
            if (!m_WaitForSeconds.TryGetValue(seconds, out WaitForSeconds wait))
            {
                wait = new WaitForSeconds(seconds);
                m_WaitForSeconds.Add(seconds, wait);
            }
            return wait;
        }
    }
}
