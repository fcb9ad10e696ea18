/*
 * Keeps a locked stack of StringBuilders: GetStringBuilder pops one or makes one, and Release
 * clears a builder before pushing it back, so a builder must not be used after release.
 */
using System.Collections.Generic;
using System.Text;

namespace Framework
{
    /// <summary>
    /// Reuses StringBuilders; every builder handed out is empty.
    /// </summary>
    public static class StringPool
    {
        private static readonly Stack<StringBuilder> s_Pool = new Stack<StringBuilder>();

        public static StringBuilder GetStringBuilder()
        {
            lock (s_Pool)
            {
                if (s_Pool.Count > 0)
                {
                    return s_Pool.Pop();
                }
            }
            // Built outside the lock, since making a builder touches no shared state.
            return new StringBuilder();
        }

        public static void Release(StringBuilder sb)
        {
            if (sb == null)
            {
                return;
            }
            sb.Clear();
            lock (s_Pool)
            {
                s_Pool.Push(sb);
            }
        }
    }
}
