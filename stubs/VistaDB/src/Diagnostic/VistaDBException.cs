// Stand-in for VistaDB, handing the work on to SQLite: the engine's exception, wrapping SQLite's.
using System;
using System.Data.Common;

namespace VistaDB.Diagnostic;

/// <summary>
/// Raised by the provider when the database refuses an operation; the SQLite error is the inner exception.
/// </summary>
public class VistaDBException : DbException
{
    public VistaDBException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}
