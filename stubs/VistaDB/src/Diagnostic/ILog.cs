// Stand-in for VistaDB, handing the work on to SQLite: the logging sink that the engine writes to.
using System;
using System.Diagnostics;

namespace VistaDB.Diagnostic;

/// <summary>
/// A sink for the engine's own messages; added through <see cref="Logging.Add"/>.
/// </summary>
public interface ILog
{
    void WriteMessage(TraceEventType severity, int skipFrames, Exception exception, string detailsXml, string category, string caption, string description);
}
