/*
 * Contract that returns data store services by id, either untyped or through generic overloads
 * limited to class types implementing IProvideDataStoreService.
 */
using System;

namespace QuareVel.DataStore.Contracts.Services
{
  public interface IProvideDataStoreFactoryService
  {
    IProvideDataStoreService Get(
      Guid dataStoreId
    );

    T Get<T>(
      Guid dataStoreId
    ) where T : class, IProvideDataStoreService;

    T GetStarted<T>(
      Guid dataStoreId
    ) where T : class, IProvideDataStoreService;
  }
}
