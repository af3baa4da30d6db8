/*
 * Reads and rewrites SQL Server connection strings taken from a data store's connection
 * information. One method derives a server-and-database label, and the other injects SQL login
 * credentials. Both parse the string with SqlConnectionStringBuilder and reject a null information
 * object with ArgumentNullException.
 */
using Microsoft.Data.SqlClient;
using QuareVel.AdoNetCore.Contracts.Services.Connection;
using QuareVel.DataStore.Contracts.Model;
using System;

namespace QuareVel.AdoNetCore.SqlServer.Services.Connection
{
    internal class SqlServerDbConnectionInformationService : IDbConnectionInformationService
    {
        public string GetCompositeUniqueDescription(DataStoreConnectionInformation dataStoreConnectionInformation)
        {
            if (dataStoreConnectionInformation == null)
            {
                throw new ArgumentNullException(nameof(dataStoreConnectionInformation));
            }

            var connStrBuilder = new SqlConnectionStringBuilder(dataStoreConnectionInformation.ConnectionString);

            // Joins data source and initial catalog with a dot. For example, server dbhost and
            // catalog Orders give "dbhost.Orders".
            var compositeDescription = $"{connStrBuilder.DataSource}.{connStrBuilder.InitialCatalog}";

            return compositeDescription;
        }

        public string GetConnectionStringWithDbLoginInformation(DataStoreConnectionInformation dataStoreConnectionInformation, string dbLoginId, string dbLoginPassword)
        {
            if (dataStoreConnectionInformation == null)
            {
                throw new ArgumentNullException(nameof(dataStoreConnectionInformation));
            }

            var connStrBuilder = new SqlConnectionStringBuilder(dataStoreConnectionInformation.ConnectionString)
            {
                UserID = dbLoginId,
                Password = dbLoginPassword
            };

            // Integrated Security is switched off so that the UserID and Password set above are
            // the credentials the connection uses, rather than the process's Windows identity.
            if (connStrBuilder.IntegratedSecurity)
            {
                connStrBuilder.IntegratedSecurity = false;
            }

            return connStrBuilder.ToString() ?? string.Empty;
        }
    }
}
