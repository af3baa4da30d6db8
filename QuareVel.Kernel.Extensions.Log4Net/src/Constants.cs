namespace QuareVel.Kernel.Extensions.Log4Net
{
    /// <summary>
    ///     Type representing the constants for this package.
    /// </summary>
    public static class Constants
    {
        /// <summary>
        ///     The console appender name constant.
        /// </summary>
        public const string ConsoleAppenderName = "ConsoleAppender";

        /// <summary>
        ///     The rolling file appender name constant.
        /// </summary>
        public const string RollingFileAppenderName = "RollingFileAppender";
    }
}
