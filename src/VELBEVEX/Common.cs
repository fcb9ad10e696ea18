using System;
using UnityEngine;

namespace VELBEVEX
{
    /// <summary>
    /// Shared helpers: random numbers, Unix time conversion.
    /// </summary>
    public static class Common
    {
        /// <summary>
        /// A number in [0, max); 0 when max is 0 or less.
        /// </summary>
        public static int Random(int max)
        {
            if (max <= 0)
            {
                return 0;
            }
            return System.Random.Shared.Next(max);
        }

        /// <summary>
        /// True with probability pro out of max.
        /// </summary>
        public static bool RandomProResult(int pro, int max)
        {
            return Random(max) < pro;
        }

        /// <summary>
        /// Unix seconds to local time.
        /// </summary>
        public static DateTime UnixTimeToDateTime(long seconds)
        {
            return DateTimeOffset.FromUnixTimeSeconds(seconds).LocalDateTime;
        }

        /// <summary>
        /// Local (or unspecified) and UTC times to Unix seconds.
        /// </summary>
        public static long DateTimeToUnixTime(DateTime time)
        {
            // ToUniversalTime clamps at DateTime.MinValue instead of throwing.
            DateTime utc = time.Kind == DateTimeKind.Utc ? time : time.ToUniversalTime();
            return (utc - DateTime.UnixEpoch).Ticks / TimeSpan.TicksPerSecond;
        }

        public static void DontDestroyOnLoad(Transform transform)
        {
            UnityEngine.Object.DontDestroyOnLoad(transform.gameObject);
        }
    }
}
