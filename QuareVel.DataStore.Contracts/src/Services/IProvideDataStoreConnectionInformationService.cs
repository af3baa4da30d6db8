/*
 * Contract for loading connection information by data store id and for saving an entry, which
 * carries its own DataStoreId.
 */
using System;
using QuareVel.DataStore.Contracts.Model;

namespace QuareVel.DataStore.Contracts.Services
{
  public interface IProvideDataStoreConnectionInformationService
  {
    DataStoreConnectionInformation Load(
      Guid dataStoreId
    );

    void Save(
      DataStoreConnectionInformation dataStoreConnectionInformation
    );
  }
}
