/*
 * Wraps a log4net ILog behind the library's ILogger. Each level has three overloads that funnel
 * into one method. That method checks the level, formats the message with its arguments when there
 * are any, and passes the message and exception to log4net.
 */
using System;
using System.Linq;
using System.Reflection;
using log4net;
using QuareVel.Logger.Contracts.Services;

namespace QuareVel.Logger.Log4Net.Services;

public class Log4NetLogger : ILogger
{
    /// <summary>
    /// Every level check and write goes through this log4net logger.
    /// </summary>
    private readonly ILog _log;

    public bool IsErrorEnabled => _log.IsErrorEnabled;
    
    public bool IsWarningEnabled => _log.IsWarnEnabled;

    public bool IsInfoEnabled => _log.IsInfoEnabled;
    
    public bool IsDebugEnabled => _log.IsDebugEnabled;

    public Log4NetLogger()
    {
        _log = LogManager.GetLogger("DefaultLogger") ?? throw new InvalidOperationException();
    }

    public Log4NetLogger(string name)
    {
        // The repository is taken from the assembly that calls this constructor; when
        // Log4NetLogFactoryService creates the logger, that is the assembly holding the factory.
        _log = LogManager.GetLogger(Assembly.GetCallingAssembly(), name) ?? throw new ArgumentNullException(nameof(name));
    }

    public void Error(Exception? exception)
    {
        // An exception-only call logs an empty message with that exception.
        Error(exception, string.Empty, []);
    }

    public void Error(string message, params object[]? messageArgs)
    {
        Error(null, message, messageArgs);
    }

    public void Error(Exception? exception, string? message, params object[]? messageArgs)
    {
        // Returning before formatting avoids string.Format work when the level is off.
        if (!IsErrorEnabled)
        {
            return;
        }
        
        string? newMessage;
        // Formatting happens only with a non-blank message and at least one argument. For example,
        // "Saved {0} items" with [3] logs "Saved 3 items", while a call without arguments logs the
        // text unchanged, braces included.
        if (!string.IsNullOrWhiteSpace(message) && messageArgs != null && messageArgs.Any())
        {
            // A placeholder index beyond messageArgs makes string.Format throw FormatException.
            newMessage = string.Format(message, messageArgs);
        }
        else
        {
            newMessage = message;
        }

        _log.Error(newMessage, exception);
    }

    public void Warning(Exception? exception)
    {
        Warning(exception, string.Empty, []);
    }

    public void Warning(string? message, params object[]? messageArgs)
    {
        Warning(null, message, messageArgs);
    }
    
    public void Warning(Exception? exception, string? message, params object[]? messageArgs)
    {
        // Same steps as Error, sent to log4net's Warn level.
        if (!IsWarningEnabled)
        {
            return;
        }
        
        string? newMessage;
        if (!string.IsNullOrWhiteSpace(message) && messageArgs != null && messageArgs.Any())
        {
            newMessage = string.Format(message, messageArgs);
        }
        else
        {
            newMessage = message;
        }

        _log.Warn(newMessage, exception);
    }
    
    public void Info(Exception? exception)
    {
        Info(exception, string.Empty, []);
    }

    public void Info(string? message, params object[]? messageArgs)
    {
        Info(null, message, messageArgs);
    }

    public void Info(Exception? exception, string? message, params object[]? messageArgs)
    {
        // Same steps as Error, at Info level.
        if (!IsInfoEnabled)
        {
            return;
        }
        
        string? newMessage;
        if (!string.IsNullOrWhiteSpace(message) && messageArgs != null && messageArgs.Any())
        {
            newMessage = string.Format(message, messageArgs);
        }
        else
        {
            newMessage = message;
        }

        _log.Info(newMessage, exception);
    }

    public void Debug(Exception? exception)
    {
        Debug(exception, string.Empty, []);
    }

    public void Debug(string message, params object[]? messageArgs)
    {
        Debug(null, message, messageArgs);
    }

    public void Debug(Exception? exception, string? message, params object[]? messageArgs)
    {
        // Same steps as Error, at Debug level.
        if (!IsDebugEnabled)
        {
            return;
        }
        
        string? newMessage;
        if (!string.IsNullOrWhiteSpace(message) && messageArgs != null && messageArgs.Any())
        {
            newMessage = string.Format(message, messageArgs);
        }
        else
        {
            newMessage = message;
        }

        _log.Debug(newMessage, exception);
    }
}
