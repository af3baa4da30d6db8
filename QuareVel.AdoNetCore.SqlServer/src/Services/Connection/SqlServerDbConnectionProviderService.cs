/*
 * Creates SQL Server connections from a connection string, either left closed or opened
 * synchronously or asynchronously. Both opening methods call Get, so its empty-string check
 * applies to them too. Every failure is logged under the SqlServer logger name and rethrown
 * unchanged. A creation failure inside Get is therefore logged once by Get and again by the
 * opening method.
 */
using Microsoft.Data.SqlClient;
using QuareVel.AdoNetCore.Contracts.Services.Connection;
using QuareVel.AdoNetCore.SqlServer.Model;
using QuareVel.Logger.Contracts.Services;
using System;
using System.Data;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.AdoNetCore.SqlServer.Services.Connection
{
    internal class SqlServerDbConnectionProviderService : IProvideDbConnectionService
    {
        private readonly ILogger _logger;

        public SqlServerDbConnectionProviderService(ILogFactoryService logFactoryService)
        {
            _logger = logFactoryService.Create(AdoNetCoreSqlServerConstants.LoggerName);
        }
        /// <summary>
        /// Returns a new, unopened connection that the caller owns and must open and dispose. A
        /// null or empty string throws ArgumentNullException before the try block, so Get itself
        /// does not log it.
        /// </summary>
        public IDbConnection Get(string connectionString)
        {
            if (string.IsNullOrEmpty(connectionString))
            {
                throw new ArgumentNullException(nameof(connectionString));
            }

            try
            {
                var conn = new SqlConnection(connectionString);
                return conn;
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Failure while creating SqlServer database connection.");
                throw;
            }
        }

        /// <summary>
        /// Blocks until the connection is open. An argument error thrown by Get is caught and
        /// logged here before being rethrown.
        /// </summary>
        public IDbConnection GetOpen(string connectionString)
        {
            SqlConnection? conn;

            try
            {
                conn = Get(connectionString) as SqlConnection;
                conn?.Open();
            }
            catch (Exception ex)
            {
                _logger.Error(ex, $"Failure while opening SqlServer database connection.");
                throw;
            }

            if (conn == null)
            {
                throw new InvalidOperationException("Can't connect to database.");
            }

            return conn;
        }

        public async Task<IDbConnection> GetOpenAsync(string connectionString, CancellationToken cancellationToken)
        {
            SqlConnection? connection;

            try
            {
                connection = Get(connectionString) as SqlConnection;
                if (connection != null)
                {
                    // Cancelling the token aborts the open, and the resulting exception is logged
                    // and rethrown like any other.
                    await connection.OpenAsync(cancellationToken);
                }
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Failure while opening SqlServer database connection async.");
                throw;
            }

            if (connection == null)
            {
                throw new InvalidOperationException("Can't connect to database.");
            }

            return connection;
        }
    }
}
