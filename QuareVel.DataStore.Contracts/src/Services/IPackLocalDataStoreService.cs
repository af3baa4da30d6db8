/*
 * Contract with one Try-style operation that takes a data store id and returns a bool.
 */
using System;

namespace QuareVel.DataStore.Contracts.Services
{
  public interface IPackLocalDataStoreService
  {
    bool TryPack(
      Guid dataStoreId
    );
  }
}
