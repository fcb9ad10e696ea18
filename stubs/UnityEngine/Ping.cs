// Stand-in for the Unity engine: Ping, an ICMP echo sent in the background.
using System;
using System.Threading.Tasks;

namespace UnityEngine
{
    /// <summary>
    /// Sends one ICMP echo to the address on a worker. isDone turns true once a reply came back,
    /// or at once with time -1 when the host is unreachable; a ping that gets no answer never
    /// becomes done.
    /// </summary>
    public sealed class Ping
    {
        private const int k_TimeoutMs = 5000;
        private volatile bool m_IsDone;
        private volatile bool m_Destroyed;
        private int m_Time = -1;

        public Ping(string address)
        {
            ip = address;
            Task.Run(SendAsync);
        }

        public string ip { get; private set; }

        public bool isDone
        {
            get { return m_IsDone; }
        }

        /// <summary>Round trip in milliseconds; -1 until done.</summary>
        public int time
        {
            get { return m_IsDone ? m_Time : -1; }
        }

        public void DestroyPing()
        {
            m_Destroyed = true;
        }

        private async Task SendAsync()
        {
            try
            {
                using (var ping = new System.Net.NetworkInformation.Ping())
                {
                    System.Net.NetworkInformation.PingReply reply = await ping.SendPingAsync(ip, k_TimeoutMs).ConfigureAwait(false);
                    if (reply.Status != System.Net.NetworkInformation.IPStatus.TimedOut && !m_Destroyed)
                    {
                        m_Time = reply.Status == System.Net.NetworkInformation.IPStatus.Success ? (int)reply.RoundtripTime : -1;
                        m_IsDone = true;
                    }
                }
            }
            catch (Exception)
            {
                // The echo could not be sent: the host is unreachable.
                m_IsDone = !m_Destroyed;
            }
        }
    }
}
