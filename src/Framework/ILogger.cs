/*
 * Logging contract: one overload takes a finished message, the other a format string with
 * arguments.
 */
namespace Framework
{
    /// <summary>
    /// 日志记录接口
    /// </summary>
    public interface ILogger
    {
        void Log(LogLevel level, string message);

        void Log(LogLevel level, string format, params object[] args);
    }
}
