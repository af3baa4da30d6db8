namespace QuareVel.Infrastructure.Logging.Contracts.Services {
    using System;


    /// <summary>
    /// A named logger handed out by LogFactory. Each level takes an exception alone, an exception
    /// with a formatted message, or a message alone.
    /// </summary>
    public interface ILogger {
        string RevisionId { get; set; }

        void LogTo(string fileName);

        void LogTo(string fileName, bool appendFile);

        void Error(Exception exception);
        void Error(Exception exception, string message, params object[] messageArgs);
        void Error(string message, params object[] messageArgs);
        bool IsErrorEnabled { get; }

        void Warning(Exception exception);
        void Warning(Exception exception, string message, params object[] messageArgs);
        void Warning(string message, params object[] messageArgs);
        bool IsWarningEnabled { get; }

        void Info(Exception exception);
        void Info(Exception exception, string message, params object[] messageArgs);
        void Info(string message, params object[] messageArgs);
        bool IsInfoEnabled { get; }

        void Debug(Exception exception);
        void Debug(Exception exception, string message, params object[] messageArgs);
        void Debug(string message, params object[] messageArgs);
        bool IsDebugEnabled { get; }
    }
}
