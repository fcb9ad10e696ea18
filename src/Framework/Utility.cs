using System;

namespace Framework
{
    /// <summary>
    /// Type look-ups in the game's own assembly.
    /// </summary>
    public static class Utility
    {
        /// <summary>
        /// Returns null when the game assembly has no type of that full name.
        /// </summary>
        public static Type GetTypeInGameAssemblyByFullName(string fullName)
        {
            return typeof(Utility).Assembly.GetType(fullName);
        }

        /// <summary>
        /// Creates the named type with its parameterless constructor, or returns null when the
        /// type is missing.
        /// </summary>
        public static object CreateInstance(string fullName)
        {
            Type type = GetTypeInGameAssemblyByFullName(fullName);
            if (type == null)
            {
                return null;
            }
            return Activator.CreateInstance(type);
        }
    }
}
