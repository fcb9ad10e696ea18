// Stand-in for the Unity engine: Animator, StateMachineBehaviour, AnimatorStateInfo and AudioSource
// (state only; nothing animates or plays).
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
    /// <summary>Keeps the set triggers; nothing is animated.</summary>
    public sealed class Animator : Behaviour
    {
        private static readonly uint[] s_CrcTable = BuildCrcTable();
        internal readonly HashSet<int> m_Triggers = new HashSet<int>();

        /// <summary>The CRC-32 of the name's UTF-8 bytes, as Unity hashes parameter and state names.</summary>
        public static int StringToHash(string name)
        {
            uint crc = 0xFFFFFFFFu;
            foreach (byte b in Encoding.UTF8.GetBytes(name ?? string.Empty))
            {
                crc = s_CrcTable[(crc ^ b) & 0xFF] ^ (crc >> 8);
            }
            return unchecked((int)(crc ^ 0xFFFFFFFFu));
        }

        public void SetTrigger(string name)
        {
            m_Triggers.Add(StringToHash(name));
        }

        public void ResetTrigger(string name)
        {
            m_Triggers.Remove(StringToHash(name));
        }

        private static uint[] BuildCrcTable()
        {
            var table = new uint[256];
            for (uint i = 0; i < 256; i++)
            {
                uint c = i;
                for (int k = 0; k < 8; k++)
                {
                    c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
                }
                table[i] = c;
            }
            return table;
        }
    }

    /// <summary>Information about an animator state; empty here.</summary>
    public struct AnimatorStateInfo
    {
    }

    /// <summary>A script attached to an animator state.</summary>
    public abstract class StateMachineBehaviour : Object
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }

        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }
    }

    public sealed class AudioSource : Behaviour
    {
        internal float m_Volume = 1f;

        /// <summary>Clamped to [0, 1].</summary>
        public float volume
        {
            get { return m_Volume; }
            set { m_Volume = Mathf.Clamp01(value); }
        }
    }
}
