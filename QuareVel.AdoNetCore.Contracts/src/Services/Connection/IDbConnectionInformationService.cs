using QuareVel.DataStore.Contracts.Model;

namespace QuareVel.AdoNetCore.Contracts.Services.Connection;

public interface IDbConnectionInformationService
{
    /// <summary>
    /// Names the database a connection points to, e.g. server and catalog.
    /// </summary>
    string GetCompositeUniqueDescription(DataStoreConnectionInformation dataStoreConnectionInformation);

    string GetConnectionStringWithDbLoginInformation(DataStoreConnectionInformation dataStoreConnectionInformation,
        string dbLoginId, string dbLoginPassword);
}
