// Stand-in for VistaDB, handing the work on to SQLite: the engine's process-wide logging.
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace VistaDB.Diagnostic;

/// <summary>
/// Process-wide list of sinks; the provider reports its failures here.
/// </summary>
public static class Logging
{
    private static readonly List<ILog> Sinks = new();

    public static LogLevel LoggingLevel { get; set; }

    public static void Add(ILog log)
    {
        if (log == null)
        {
            throw new ArgumentNullException(nameof(log));
        }

        lock (Sinks)
        {
            Sinks.Add(log);
        }
    }

    /// <summary>
    /// Hands an error of the provider to every sink, when the level lets errors through.
    /// </summary>
    internal static void WriteError(Exception exception, string caption, string description)
    {
        if (LoggingLevel < LogLevel.Error)
        {
            return;
        }

        ILog[] sinks;
        lock (Sinks)
        {
            sinks = Sinks.ToArray();
        }

        foreach (var sink in sinks)
        {
            sink.WriteMessage(TraceEventType.Error, 1, exception, null, "VistaDB", caption, description);
        }
    }
}
