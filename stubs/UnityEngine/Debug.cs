// Stand-in for the Unity engine: Debug, the logger and its handler, writing to the console.
using System;
using System.Globalization;

namespace UnityEngine
{
    public enum LogType
    {
        Error = 0,
        Assert = 1,
        Warning = 2,
        Log = 3,
        Exception = 4,
    }

    /// <summary>Where log messages go.</summary>
    public interface ILogHandler
    {
        void LogFormat(LogType logType, Object context, string format, params object[] args);

        void LogException(Exception exception, Object context);
    }

    public interface ILogger : ILogHandler
    {
        ILogHandler logHandler { get; set; }

        bool logEnabled { get; set; }

        void Log(LogType logType, object message);
    }

    /// <summary>Passes messages to its handler while logEnabled is true.</summary>
    public class Logger : ILogger
    {
        private volatile ILogHandler m_LogHandler;
        private volatile bool m_LogEnabled = true;

        public Logger(ILogHandler logHandler)
        {
            m_LogHandler = logHandler;
        }

        public ILogHandler logHandler
        {
            get { return m_LogHandler; }
            set { m_LogHandler = value; }
        }

        public bool logEnabled
        {
            get { return m_LogEnabled; }
            set { m_LogEnabled = value; }
        }

        public void Log(LogType logType, object message)
        {
            if (m_LogEnabled)
            {
                m_LogHandler.LogFormat(logType, null, "{0}", GetString(message));
            }
        }

        public void LogFormat(LogType logType, Object context, string format, params object[] args)
        {
            // Only logEnabled is checked here; Unity's Logger also drops message types that its
            // filterLogType excludes, and this stub has no such filter.
            if (m_LogEnabled)
            {
                m_LogHandler.LogFormat(logType, context, format, args);
            }
        }

        public void LogException(Exception exception, Object context)
        {
            if (m_LogEnabled)
            {
                m_LogHandler.LogException(exception, context);
            }
        }

        private static string GetString(object message)
        {
            if (message == null)
            {
                return "Null";
            }
            return message is IFormattable formattable ? formattable.ToString(null, CultureInfo.InvariantCulture) : message.ToString();
        }
    }

    /// <summary>The default handler: one "[Type] message" line per message on the console.</summary>
    internal sealed class ConsoleLogHandler : ILogHandler
    {
        private static readonly object s_Lock = new object();

        /// <summary>
        /// The context object is ignored here; in Unity it is passed along with the message so the
        /// editor console can point at that object.
        /// </summary>
        public void LogFormat(LogType logType, Object context, string format, params object[] args)
        {
            string message = string.Format(format, args ?? Array.Empty<object>());
            Write("[" + logType + "] " + message);
        }

        public void LogException(Exception exception, Object context)
        {
            Write("[Exception] " + exception);
        }

        private static void Write(string line)
        {
            lock (s_Lock)
            {
                Console.WriteLine(line);
            }
        }
    }

    /// <summary>Logging through Debug.unityLogger; safe to call from worker threads.</summary>
    public static class Debug
    {
        private static readonly Logger s_Logger = new Logger(new ConsoleLogHandler());

        public static ILogger unityLogger
        {
            get { return s_Logger; }
        }

        public static void Log(object message)
        {
            s_Logger.Log(LogType.Log, message);
        }

        public static void LogWarning(object message)
        {
            s_Logger.Log(LogType.Warning, message);
        }

        public static void LogError(object message)
        {
            s_Logger.Log(LogType.Error, message);
        }

        public static void LogException(Exception exception)
        {
            s_Logger.LogException(exception, null);
        }

        public static void LogException(Exception exception, Object context)
        {
            s_Logger.LogException(exception, context);
        }
    }
}
