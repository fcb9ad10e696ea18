using System.Diagnostics;
using Debug = UnityEngine.Debug;
using UnityLogger = UnityEngine.ILogger;
using System;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Framework
{
    /// <summary>
    /// 基于Unity引擎的默认日志记录帮助器
    /// </summary>
    public static class Log
    {
        /// <summary>
        /// 日志帮助器
        /// </summary>
        private static readonly ILogger _sLogger = new DefaultLogger();

        /// <summary>
        /// 用于测试性能的表
        /// </summary>
        private static readonly Stopwatch _sWatch = new Stopwatch();

        /// <summary>
        /// 开始表记录启动表
        /// </summary>
        [Conditional("DEBUG_LOG"), Conditional("UNITY_EDITOR")]
        public static void StartWatch()
        {
            // Reset before Start so each measurement begins at zero instead of adding to the
            // previous run.
            _sWatch.Reset();
            _sWatch.Start();
        }

        /// <summary>
        /// 停止计时
        /// </summary>
        /// <param name="format">文体</param>
        [Conditional("DEBUG_LOG"), Conditional("UNITY_EDITOR")]
        public static void StopWatch(string format)
        {
            // The format argument is not used here and the elapsed time is not written anywhere.
            _sWatch.Stop();
        }

        /// <summary>
        /// 打印调试日志
        /// </summary>
        /// <param name="message">打印日志内容</param>
        [Conditional("DEBUG_LOG"), Conditional("UNITY_EDITOR")]
        public static void Debug(string message)
        {
            // Every logging method here is marked Conditional, so calls to it, together with
            // evaluation of their arguments, are removed from builds that define neither DEBUG_LOG
            // nor UNITY_EDITOR.
            _sLogger.Log(LogLevel.Debug, message);
        }

        /// <summary>
        /// 打印调试日志
        /// </summary>
        /// <param name="format">打印的文字内容格式 例: {0}向地上吐了口痰 </param>
        /// <param name="args">参数数量</param>
        [Conditional("DEBUG_LOG"), Conditional("UNITY_EDITOR")]
        public static void Debug(string format, params object[] args)
        {
            // Example format: "{0} loaded" with args "map" prints "map loaded".
            _sLogger.Log(LogLevel.Debug, format, args);
        }

        /// <summary>
        /// 打印普通日志
        /// </summary>
        /// <param name="message">打印日志内容</param>
        [Conditional("DEBUG_LOG"), Conditional("UNITY_EDITOR")]
        public static void Info(string message)
        {
            _sLogger.Log(LogLevel.Info, message);

        }

        /// <summary>
        /// 打印普通日志
        /// </summary>
        /// <param name="format">打印的文字内容格式 例: {0}向地上吐了口痰 </param>
        /// <param name="args">参数数量</param>
        [Conditional("DEBUG_LOG"), Conditional("UNITY_EDITOR")]
        public static void Info(string format, params object[] args)
        {
            _sLogger.Log(LogLevel.Info, format, args);

        }

        /// <summary>
        /// 打印警告日志
        /// </summary>
        /// <param name="message">打印日志内容</param>
        [Conditional("DEBUG_LOG"), Conditional("UNITY_EDITOR")]
        public static void Warn(string message)
        {
            // Warnings are compiled out of release builds too; only LogException on the logger
            // itself and direct Unity calls survive.
            _sLogger.Log(LogLevel.Warn, message);

        }

        /// <summary>
        /// 打印警告日志
        /// </summary>
        /// <param name="format">打印的文字内容格式 例: {0}向地上吐了口痰 </param>
        /// <param name="args">参数数量</param>
        [Conditional("DEBUG_LOG"), Conditional("UNITY_EDITOR")]
        public static void Warn(string format, params object[] args)
        {
            _sLogger.Log(LogLevel.Warn, format, args);

        }

        /// <summary>
        /// 打印错误日志
        /// </summary>
        /// <param name="message">打印日志内容</param>
        [Conditional("DEBUG_LOG"), Conditional("UNITY_EDITOR")]
        public static void Error(string message)
        {
            // Errors are also stripped without DEBUG_LOG or UNITY_EDITOR, so release builds show
            // none from this class.
            _sLogger.Log(LogLevel.Error, message);

        }

        /// <summary>
        /// 打印错误日志
        /// </summary>
        /// <param name="format">打印的文字内容格式 例: {0}向地上吐了口痰 </param>
        /// <param name="args">参数数量</param>
        [Conditional("DEBUG_LOG"), Conditional("UNITY_EDITOR")]
        public static void Error(string format, params object[] args)
        {
            _sLogger.Log(LogLevel.Error, format, args);

        }

        /// <summary>
        /// 打印致命日志
        /// </summary>
        /// <param name="message">打印日志内容</param>
        [Conditional("DEBUG_LOG"), Conditional("UNITY_EDITOR")]
        public static void Fatal(string message)
        {
            // Fatal is reported with the same Unity log type as Error.
            _sLogger.Log(LogLevel.Fatal, message);

        }

        /// <summary>
        /// 打印致命日志
        /// </summary>
        /// <param name="format">打印的文字内容格式 例: {0}向地上吐了口痰 </param>
        /// <param name="args">参数数量</param>
        [Conditional("DEBUG_LOG"), Conditional("UNITY_EDITOR")]
        public static void Fatal(string format, params object[] args)
        {
            _sLogger.Log(LogLevel.Fatal, format, args);

        }

        /// <summary>
        /// 是否启用日志输出
        /// </summary>
        public static bool Enabled
        {
            // This switches Unity's global logger, so it also silences or enables Debug.Log calls
            // that do not go through this class.
            get { return UnityEngine.Debug.unityLogger.logEnabled; }
            set { UnityEngine.Debug.unityLogger.logEnabled = value; }
        }
    }
}
