// Stand-in for VistaDB, handing the work on to SQLite: how much the engine logs.
namespace VistaDB.Diagnostic;

/// <summary>
/// The engine's logging level; <see cref="None"/> writes nothing.
/// </summary>
public enum LogLevel
{
    None,
    Error
}
