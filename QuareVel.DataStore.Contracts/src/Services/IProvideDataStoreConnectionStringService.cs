/*
 * Contract for reading a connection string from connection information and for setting one on it,
 * where encrypt is true unless the caller passes false.
 */
using QuareVel.DataStore.Contracts.Model;

namespace QuareVel.DataStore.Contracts.Services
{
  public interface IProvideDataStoreConnectionStringService
  {
    string Get(
      DataStoreConnectionInformation dataStoreConnectionInformation
    );

    void Set(
      DataStoreConnectionInformation dataStoreConnectionInformation,
      string connectionString,
      bool encrypt = true
    );
  }
}
