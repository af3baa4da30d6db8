/*
 * Contract for reading and setting one Guid that identifies a connection information service.
 */
using System;

namespace QuareVel.DataStore.Contracts.Services
{
  public interface IProvideConnectionInformationStorageTypeService
  {
    Guid Get(
    );

    void Set(
      Guid dataStoreConnectionInformationServiceId
    );
  }
}
