/*
 * Implements ILogger with every logging and LogTo method empty, while all four IsXxxEnabled flags
 * return true. Unlike NoOpLoggerService, which reports false, this lets guarded logging code run
 * and build its messages. Nothing is then written anywhere.
 */
using System;
using QuareVel.Infrastructure.Logging.Contracts.Services;

namespace QuareVel.Infrastructure.Logging.Services
{
    public class DebugLoggerService : ILogger
    {
        /// <summary>
        /// When LogFactory.LogApplication is this type, LogFactory.Create assigns the revision id
        /// here; nothing in this class reads it.
        /// </summary>
        public string RevisionId { get;  set; }

        #region Implementation of ILogger

        public void Error(Exception exception)
        {
        }

        public void Error(Exception exception, string message, params object[] messageArgs)
        {
        }

        public void Error(string message, params object[] messageArgs)
        {
        }

        /// <summary>
        /// Returning true makes callers that check this flag format their message, which Error then
        /// discards.
        /// </summary>
        public bool IsErrorEnabled
        {
            get { return true; }
        }

        public void Warning(Exception exception)
        {
        }

        public void Warning(Exception exception, string message, params object[] messageArgs)
        {
        }

        public void Warning(string message, params object[] messageArgs)
        {
        }

        public bool IsWarningEnabled
        {
            get { return true; }
        }

        public void Info(Exception exception)
        {
        }

        public void Info(Exception exception, string message, params object[] messageArgs)
        {
        }

        public void Info(string message, params object[] messageArgs)
        {
        }

        public bool IsInfoEnabled
        {
            get { return true; }
        }

        public void Debug(Exception exception)
        {
        }

        public void Debug(Exception exception, string message, params object[] messageArgs)
        {
        }

        public void Debug(string message, params object[] messageArgs)
        {
        }

        public bool IsDebugEnabled
        {
            get { return true; }
        }

        /// <summary>
        /// No file is opened or created; the name is ignored.
        /// </summary>
        public void LogTo(string fileName)
        {
        }

        public void LogTo(string fileName, bool appendFile)
        {
        }

        #endregion
    }
}
