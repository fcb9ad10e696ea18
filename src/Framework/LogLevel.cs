/*
 * Log severities, numbered 0 for Debug up to 4 for Fatal.
 */
namespace Framework
{
    /// <summary>
    /// 日志等级
    /// </summary>
    public enum LogLevel
    {
        Debug,
        Info,
        Warn,
        Error,
        Fatal,
    }
}
