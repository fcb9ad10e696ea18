using System;
using UnityEngine;

namespace Framework
{
    /// <summary>
    /// 默认日志输出帮助器
    /// </summary>
    internal class DefaultLogger : ILogger, ILogHandler
    {
        /// <summary>
        /// 日志记录异常的方法
        /// </summary>
        /// <param name="exception"></param>
        /// <param name="context"></param>
        public void LogException(Exception exception, UnityEngine.Object context)
        {

            // Exceptions go straight to Unity's logger, so they are reported even when the
            // level-based Log methods below are compiled out.
            Debug.unityLogger.LogException(exception, context);
        }
        /// <summary>
        /// 日志记录格式化消息的方法
        /// </summary>
        /// <param name="logType"></param>
        /// <param name="context"></param>
        /// <param name="format"></param>
        /// <param name="args"></param>
        public void LogFormat(LogType logType, UnityEngine.Object context, string format, params object[] args)
        {
            // Passes through to Unity's handler unchanged; args are applied to format with
            // string.Format rules.
            Debug.unityLogger.logHandler.LogFormat(logType, context, format, args);
        }

        /// <summary>
        /// 获取Unity的日志记录类型
        /// </summary>
        /// <param name="level"></param>
        /// <returns></returns>
        private LogType GetLogType(LogLevel level)
        {
            // Debug and Info share the plain Unity log type, and Error and Fatal share the error
            // type, so Unity's console cannot tell those pairs apart.
            switch (level)
            {
                case LogLevel.Debug:
                case LogLevel.Info:
                    return LogType.Log;
                case LogLevel.Warn:
                    return LogType.Warning;
                case LogLevel.Error:
                case LogLevel.Fatal:
                    return LogType.Error;
                // Any level not listed is reported as an error rather than dropped.
                default:
                    return LogType.Error;
            }
        }
        /// <summary>
        /// 打印日志
        /// </summary>
        /// <param name="level"></param>
        /// <param name="format"></param>
        /// <param name="args"></param>
        public void Log(LogLevel level, string format, params object[] args)
        {
            Debug.unityLogger.logHandler.LogFormat(GetLogType(level), null, format, args);
        }
        /// <summary>
        /// 打印日志
        /// </summary>
        /// <param name="level"></param>
        /// <param name="message"></param>
        public void Log(LogLevel level, string message)
        {

            // The message is the argument of "{0}", so braces in it are logged as they are.
            Debug.unityLogger.logHandler.LogFormat(GetLogType(level), null, "{0}", message);
        }
    }
}
