/*
 * Maps each LogLevel to an upper-case label for log output, with a fallback text for values
 * outside the enum.
 */
using System;
using UnityEngine;

namespace Framework
{
    /// <summary>
    /// 日志相关的实用函数
    /// </summary>
    public static class LogUtility
    {
        public static string GetLogLevelName(LogLevel level)
        {
            switch (level)
            {
                case LogLevel.Debug:
                    return "DEBUG";
                case LogLevel.Info:
                    return "INFO";
                case LogLevel.Warn:
                    return "WARN";
                case LogLevel.Error:
                    return "ERROR";
                case LogLevel.Fatal:
                    return "FATAL";
                default:
                    // Values outside the named levels, such as a cast integer, give a text that
                    // includes the raw value.
                    return String.Format("Unknon LogLevel {0}", level);
            }
        }
    }

}
