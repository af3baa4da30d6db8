using System;
using System.Reflection;
using log4net;
using QuareVel.Infrastructure.Logging.Contracts.Services;

namespace QuareVel.Kernel.Extensions.Log4Net.Logger
{
    /// <summary>
    ///     Type representing the Log4Net logger.
    /// </summary>
    public class Log4NetLogger : ILogger
    {
        /// <summary>
        ///     Internal log4net instance.
        /// </summary>
        private readonly ILog _log;

        /// <inheritdoc />
        public string RevisionId { get; set; }

        /// <inheritdoc />
        public bool IsErrorEnabled => this._log.IsErrorEnabled;

        /// <inheritdoc />
        public bool IsWarningEnabled => this._log.IsWarnEnabled;

        /// <inheritdoc />
        public bool IsInfoEnabled => this._log.IsInfoEnabled;

        /// <inheritdoc />
        public bool IsDebugEnabled => this._log.IsDebugEnabled;

        /// <summary>
        ///     Constructor to inject the name of the logger to instantiate internally.
        /// </summary>
        /// <param name="name">The name of the logger.</param>
        public Log4NetLogger(string name)
        {
            // GetCallingAssembly ties this logger to the repository of the code that constructs
            // it; it must match the repository configured by Log4NetLoggingConfigurationService
            // for output to reach the appenders.
            this._log = LogManager.GetLogger(Assembly.GetCallingAssembly(), name);
        }

        /// <inheritdoc />
        public void Error(Exception exception)
        {
            // The exception-only overload passes a null message, which the full overload logs as a
            // null message with the exception.
            this.Error(exception, null);
        }

        /// <inheritdoc />
        public void Error(string message, params object[] messageArgs)
        {
            // Passes a null exception so the message is logged on its own.
            this.Error(null, message, messageArgs);
        }

        /// <inheritdoc />
        public void Error(Exception exception, string message, params object[] messageArgs)
        {
            // The level is checked before formatting, so a disabled level costs no string.Format
            // work.
            if (!IsErrorEnabled)
                return;

            this._log.Error(FormatMessage(message, messageArgs), exception);
        }

        /// <summary>
        /// A null message skips string.Format, so the exception-only overloads log without a
        /// format call. A message without arguments is logged as is; with arguments, unmatched
        /// placeholders throw FormatException from string.Format.
        /// </summary>
        private static string FormatMessage(string message, object[] messageArgs)
        {
            return message == null || messageArgs == null || messageArgs.Length == 0 ? message : string.Format(message, messageArgs);
        }

        /// <inheritdoc />
        public void Warning(Exception exception)
        {
            this.Warning(exception, null);
        }

        /// <inheritdoc />
        public void Warning(string message, params object[] messageArgs)
        {
            this.Warning(null, message, messageArgs);
        }

        /// <inheritdoc />
        public void Warning(Exception exception, string message, params object[] messageArgs)
        {
            if (!IsWarningEnabled)
                return;

            this._log.Warn(FormatMessage(message, messageArgs), exception);
        }

        /// <inheritdoc />
        public void Info(Exception exception)
        {
            this.Info(exception, null);
        }

        /// <inheritdoc />
        public void Info(string message, params object[] messageArgs)
        {
            this.Info(null, message, messageArgs);
        }

        /// <inheritdoc />
        public void Info(Exception exception, string message, params object[] messageArgs)
        {
            if (!IsInfoEnabled)
                return;

            this._log.Info(FormatMessage(message, messageArgs), exception);
        }

        /// <inheritdoc />
        public void Debug(Exception exception)
        {
            this.Debug(exception, null);
        }

        /// <inheritdoc />
        public void Debug(string message, params object[] messageArgs)
        {
            this.Debug(null, message, messageArgs);
        }

        /// <inheritdoc />
        public void Debug(Exception exception, string message, params object[] messageArgs)
        {
            if (!IsDebugEnabled)
                return;

            this._log.Debug(FormatMessage(message, messageArgs), exception);
        }

        /// <inheritdoc />
        public void LogTo(string fileName)
        {
        }

        /// <inheritdoc />
        public void LogTo(string fileName, bool appendFile)
        {
        }
    }
}
