using System;
using QuareVel.Infrastructure.Logging.Contracts.Services;

namespace QuareVel.Infrastructure.Logging.Services
{

    /// <summary>
    /// Logging service which doesn't do anything.
    /// </summary>
    public class NoOpLoggerService : ILogger
    {
        /// <summary>
        /// Stored so LogFactory can assign it, but otherwise unused by this logger.
        /// </summary>
        public string RevisionId { get; set; }

        #region Implementation of ILogger

        /// <summary>
        /// Logs to specified file.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        public void LogTo(string fileName)
        {
        }

        /// <summary>
        /// Logs to specified file.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <param name="appendFile">if set to <c>true</c> append file; otherwise overwrite file.</param>
        public void LogTo(string fileName, bool appendFile)
        {
        }

        #endregion

        #region Implementation of ILogWriter

        #region Methods

        /// <summary>
        /// Logs an exception with Error-LogLevel
        /// </summary>
        /// <param name="exception">Exception, which should be Messaged</param>
        public void Error(Exception exception)
        {
        }

        /// <summary>
        /// Logs an exception with Error-LogLevel
        /// </summary>
        /// <param name="exception">Exception, which should be Messaged</param>
        /// <param name="message">Message to the exception</param>
        /// <param name="messageArgs">Additional contextual informations</param>
        public void Error(Exception exception, string message, params object[] messageArgs)
        {
        }

        /// <summary>
        /// Logs a message with Error-LogLevel.
        /// </summary>
        /// <param name="message">Message to the exception</param>
        /// <param name="messageArgs">Additional contextual informations</param>
        public void Error(string message, params object[] messageArgs)
        {
        }

        /// <summary>
        /// Returns, if error logging is enabled
        /// </summary>
        /// <returns>errorLogEnabled</returns>
        public bool IsErrorEnabled
        {
            // All Is*Enabled flags return false, so callers that check them skip building log
            // messages.
            get { return false; }
        }

        /// <summary>
        /// Logs an exception with Warning-LogLevel
        /// </summary>
        /// <param name="exception">Exception, which should be Messaged</param>
        public void Warning(Exception exception)
        {
        }

        /// <summary>
        /// Logs an exception with Warning-LogLevel
        /// </summary>
        /// <param name="exception">Exception, which should be Messaged</param>
        /// <param name="message">Message to the exception</param>
        /// <param name="messageArgs">Additional contextual informations</param>
        public void Warning(Exception exception, string message, params object[] messageArgs)
        {
        }

        /// <summary>
        /// Logs a message with Warning-LogLevel.
        /// </summary>
        /// <param name="message">Message to the exception</param>
        /// <param name="messageArgs">Additional contextual informations</param>
        public void Warning(string message, params object[] messageArgs)
        {
        }

        /// <summary>
        /// Returns, if warning logging is enabled
        /// </summary>
        /// <returns>warningLogEnabled</returns>
        public bool IsWarningEnabled
        {
            get { return false; }
        }

        /// <summary>
        /// Logs an exception with Info-LogLevel
        /// </summary>
        /// <param name="exception">Exception, which should be Messaged</param>
        public void Info(Exception exception)
        {
        }

        /// <summary>
        /// Logs an exception with Info-LogLevel
        /// </summary>
        /// <param name="exception">Exception, which should be Messaged</param>
        /// <param name="message">Message to the exception</param>
        /// <param name="messageArgs">Additional contextual informations</param>
        public void Info(Exception exception, string message, params object[] messageArgs)
        {
        }

        /// <summary>
        /// Logs a message with Info-LogLevel.
        /// </summary>
        /// <param name="message">Message to the exception</param>
        /// <param name="messageArgs">Additional contextual informations</param>
        public void Info(string message, params object[] messageArgs)
        {
        }

        /// <summary>
        /// Returns, if info logging is enabled
        /// </summary>
        /// <returns>infoLogEnabled</returns>
        public bool IsInfoEnabled
        {
            get { return false; }
        }

        /// <summary>
        /// Logs an exception with Debug-LogLevel
        /// </summary>
        /// <param name="exception">Exception, which should be Messaged</param>
        public void Debug(Exception exception)
        {
        }

        /// <summary>
        /// Logs an exception with Debug-LogLevel
        /// </summary>
        /// <param name="exception">Exception, which should be Messaged</param>
        /// <param name="message">Message to the exception</param>
        /// <param name="messageArgs">Additional contextual informations</param>
        public void Debug(Exception exception, string message, params object[] messageArgs)
        {
        }

        /// <summary>
        /// Logs a message with Debug-LogLevel.
        /// </summary>
        /// <param name="message">Message to the exception</param>
        /// <param name="messageArgs">Additional contextual informations</param>
        public void Debug(string message, params object[] messageArgs)
        {
        }

        /// <summary>
        /// Returns, if debug logging is enabled
        /// </summary>
        /// <returns>debugLogEnabled</returns>
        public bool IsDebugEnabled
        {
            get { return false; }
        }

        #endregion
        #endregion

    }
}
