/*
 * Builds a VistaDB command that has not run yet from SQL text, a command type, optional parameters
 * and either a transaction or a connection.
 */
using QuareVel.AdoNetCore.Contracts.Services.Command;
using System.Data;
using System.Linq;
using VistaDB.Provider;

namespace QuareVel.AdoNetCore.VistaDb.Services.Command;

/// <summary>
/// Service to create a <see cref="VistaDBCommand"/>.
/// </summary>
internal class VistaDbCommandCreationService : ICreateDbCommandService
{
    public IDbCommand Create(string sql, CommandType commandType = CommandType.Text, IDbConnection? connection = null, IDbTransaction? transaction = null, params IDbDataParameter[] parameters)
    {
        var vistaDbCommand = new VistaDBCommand
        {
            CommandType = commandType,
            CommandText = sql
        };

        // A null or empty parameter array leaves the command's parameter collection untouched.
        if (parameters != null && parameters.Any())
        {
            vistaDbCommand.Parameters.AddRange(parameters);
        }

        // A given transaction also supplies the connection, so command and transaction share it.
        if (transaction != null)
        {
            // The as casts leave Transaction or Connection null when the given object is not a
            // VistaDB one.
            vistaDbCommand.Transaction = transaction as VistaDBTransaction;
            vistaDbCommand.Connection = transaction.Connection as VistaDBConnection;
        }
        else if (connection != null)
        {
            // With neither a transaction nor a connection, the command is returned unbound and
            // needs a connection before it runs.
            vistaDbCommand.Connection = connection as VistaDBConnection;
        }

        return vistaDbCommand;
    }
}
