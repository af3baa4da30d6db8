/*
 * Logging contract with four levels, Error, Warning, Info and Debug, each with the same three
 * overloads: exception only, exception with message and arguments, and message with arguments,
 * plus a property that reports whether the level is enabled.
 */
using System;
using System.ComponentModel;

namespace QuareVel.Logger.Contracts.Services;

public interface ILogger
{
    void Error(Exception exception);
    /// <summary>
    /// The strings and arguments are marked [Localizable(false)] so code analysis does not flag
    /// them as text needing translation.
    /// </summary>
    void Error(Exception exception, [Localizable(false)] string message, [Localizable(false)] params object[] messageArgs);
    void Error([Localizable(false)] string message, [Localizable(false)] params object[] messageArgs);

    /// <summary>
    /// Checking this first avoids allocating the params array when Error is off.
    /// </summary>
    bool IsErrorEnabled { get; }

    void Warning(Exception exception);
    void Warning(Exception exception, [Localizable(false)] string message, [Localizable(false)] params object[] messageArgs);
    void Warning([Localizable(false)] string message, [Localizable(false)] params object[] messageArgs);

    bool IsWarningEnabled { get; }

    void Info(Exception exception);
    void Info(Exception exception, [Localizable(false)] string message, [Localizable(false)] params object[] messageArgs);
    void Info([Localizable(false)] string message, [Localizable(false)] params object[] messageArgs);

    bool IsInfoEnabled { get; }

    void Debug(Exception exception);
    void Debug(Exception exception, [Localizable(false)] string message, [Localizable(false)] params object[] messageArgs);
    void Debug([Localizable(false)] string message, [Localizable(false)] params object[] messageArgs);

    bool IsDebugEnabled { get; }
}
