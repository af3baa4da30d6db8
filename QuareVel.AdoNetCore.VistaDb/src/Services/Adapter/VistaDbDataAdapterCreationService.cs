/*
 * Wraps an ADO.NET command in a VistaDB data adapter after checking that the command is non-null
 * and is a VistaDBCommand; a command from any other provider is rejected with
 * InvalidOperationException instead of being adapted.
 */
using QuareVel.AdoNetCore.Contracts.Services.Adapter;
using System;
using System.Data;
using VistaDB.Provider;

namespace QuareVel.AdoNetCore.VistaDb.Services.Adapter;

/// <summary>
/// Service to create a VistaDB DataAdapter.
/// </summary>
internal class VistaDbDataAdapterCreationService : ICreateDataAdapterService
{
    /// <inheritdoc/>
    public IDataAdapter Create(IDbCommand dbCommand)
    {
        if (dbCommand == null)
        {
            throw new ArgumentNullException(nameof(dbCommand));
        }

        if (dbCommand is not VistaDBCommand)
        {
            throw new InvalidOperationException(nameof(dbCommand));
        }

        var vistaDbCommand = (VistaDBCommand)dbCommand;
        var dataAdapter = new VistaDBDataAdapter(vistaDbCommand);
        return dataAdapter;
    }
}
