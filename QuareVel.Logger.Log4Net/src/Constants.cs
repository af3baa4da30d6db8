/*
 * Registration names that select the console and rolling-file appender configurations.
 */
namespace QuareVel.Logger.Log4Net;

internal static class Constants
{
    public const string ConsoleAppenderName = "ConsoleAppender";
    public const string RollingFileAppenderName = "RollingFileAppender";
}
