using QuareVel.AdoNetCore.Contracts.Services.Connection;
using QuareVel.DataStore.Contracts.Model;
using System;
using VistaDB.Provider;

namespace QuareVel.AdoNetCore.VistaDb.Services.Connection;

/// <summary>
/// Connection information of a VistaDB database file.
/// </summary>
internal class VistaDbDbConnectionInformationService : IDbConnectionInformationService
{
    /// <summary>
    /// The database file of the connection string; stores in one file share it.
    /// </summary>
    public string GetCompositeUniqueDescription(DataStoreConnectionInformation dataStoreConnectionInformation)
    {
        if (dataStoreConnectionInformation == null)
        {
            throw new ArgumentNullException(nameof(dataStoreConnectionInformation));
        }

        return new VistaDBConnectionStringBuilder(dataStoreConnectionInformation.ConnectionString).DataSource;
    }

    /// <summary>
    /// A database file has no logins, so the stored connection string is returned unchanged.
    /// </summary>
    public string GetConnectionStringWithDbLoginInformation(DataStoreConnectionInformation dataStoreConnectionInformation, string dbLoginId, string dbLoginPassword)
    {
        if (dataStoreConnectionInformation == null)
        {
            throw new ArgumentNullException(nameof(dataStoreConnectionInformation));
        }

        return dataStoreConnectionInformation.ConnectionString ?? string.Empty;
    }
}
