/*
 * Contract for backing up a data store, chosen by id, into a target folder, in a blocking form and
 * a cancellable async form, both returning a success flag.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.DataStore.Contracts.Services
{
  public interface IProvideLocalDataStoreFileBackupService
  {
    bool TryBackup(
      Guid dataStoreId,
      string targetFolder
    );

    Task<bool> TryBackupAsync(
      Guid dataStoreId,
      string targetFolder,
      CancellationToken cancellationToken
    );
  }
}
