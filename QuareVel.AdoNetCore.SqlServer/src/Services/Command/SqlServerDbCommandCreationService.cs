/*
 * Builds an unexecuted SQL Server command from SQL text, a command type and optional parameters.
 * When a transaction or connection is given, the command is bound to it.
 */
using System.Collections.Generic;
using QuareVel.AdoNetCore.Contracts.Services.Command;
using System.Data;
using Microsoft.Data.SqlClient;
using System.Linq;
namespace QuareVel.AdoNetCore.SqlServer.Services.Command
{
    internal class SqlServerDbCommandCreationService : ICreateDbCommandService
    {
        public IDbCommand Create(string sql, CommandType commandType, IDbConnection connection = null, IDbTransaction transaction = null, params IDbDataParameter[] parameters)
        {
            var sqlCommand = new SqlCommand
            {
                CommandType = commandType,
                CommandText = sql
            };

            // Parameters are added only when the array is non-null and holds at least one item.
            // Otherwise the command keeps its empty collection.
            if (sqlCommand.Parameters != null && parameters != null && parameters.Any())
            {
                sqlCommand.Parameters.AddRange(parameters);
            }

            // A transaction takes precedence over the connection argument, and the command uses
            // that transaction's own connection so the two always match. With neither argument,
            // Connection stays null.
            if (transaction != null)
            {
                sqlCommand.Transaction = transaction as SqlTransaction;
                sqlCommand.Connection = transaction.Connection as SqlConnection;
            }
            else
            {
                if (connection != null)
                {
                    sqlCommand.Connection = connection as SqlConnection;
                }
            }

            return sqlCommand;
        }
    }
}
