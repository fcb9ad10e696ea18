/*
 * Formats log messages and sends them to the Unity console through the Debug call that matches
 * their level. Each public entry point passes its level straight to LogInternal. LogInternal
 * builds every message in one static StringBuilder shared by all calls. It prefixes a time of day
 * and the level name, then applies the caller's format and arguments.
 */
using System;
using System.Text;
using UnityEngine;

namespace Framework.Editor
{
    /// <summary>
    /// Unity编辑器下使用不会抛异常的日志实现。
    /// </summary>
    public static class EditorLogger
    {
        private static readonly StringBuilder sLogBuilder = new StringBuilder();

        /// <summary>
        /// 记录日志。
        /// </summary>
        /// <param name="level">日志级别。</param>
        /// <param name="format">日志格式。</param>
        /// <param name="args">日志参数。</param>
        private static void LogInternal(LogLevel level, string format, object[] args)
        {
            // The builder is static and reused, so it must be emptied first or the previous
            // message would lead this one.
            sLogBuilder.Clear();
            sLogBuilder.Append("[" + DateTime.Now.ToString("HH:mm:ss.fff") + "]");
            sLogBuilder.Append("[" + LogUtility.GetLogLevelName(level) + "]");
            // For example, Info("hp={0}", 5) at 09:15:30.250 gives "[09:15:30.250][" plus the
            // level name, then "]hp=5".
            sLogBuilder.AppendFormat(format, args);
            string logString = sLogBuilder.ToString();

            // Debug and Info go to Log, Warn to LogWarning, and Error and Fatal to LogError; any
            // other value builds the string but prints nothing.
            switch (level)
            {
                case LogLevel.Debug:
                case LogLevel.Info:
                    Debug.Log(logString);
                    break;
                case LogLevel.Warn:
                    Debug.LogWarning(logString);
                    break;
                case LogLevel.Error:
                case LogLevel.Fatal:
                    Debug.LogError(logString);
                    break;
                default:
                    break;
            }
        }
        
        public static void Info(string format, params object[] args)
        {
            LogInternal(LogLevel.Info, format, args);
        }

        public static void Warn(string format, params object[] args)
        {
            LogInternal(LogLevel.Warn, format, args);
        }

        public static void Error(string format, params object[] args)
        {
            LogInternal(LogLevel.Error, format, args);
        }

        public static void Fatal(string format, params object[] args)
        {
            LogInternal(LogLevel.Fatal, format, args);
        }
    }
}
