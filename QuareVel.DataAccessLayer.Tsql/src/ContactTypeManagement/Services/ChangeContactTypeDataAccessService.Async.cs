/*
 * Asynchronous update of a contact type with an optimistic concurrency check: the stored row is
 * changed only if its timestamp still matches the one the caller read. Unexpected errors are
 * logged and rethrown, while data store errors pass through unlogged.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.DataStore.Contracts.Model;
using QuareVel.PatientManagement.Model;

namespace QuareVel.DataAccessLayer.Tsql.ContactTypeManagement.Services
{
  internal partial class ChangeContactTypeDataAccessService
  {
    /// <summary>Changes an existing contact type asynchronously, with the same concurrency check as <see cref="Change"/>.</summary>
    /// <param name="contactType">The contact type.</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    public async Task ChangeAsync(ContactType contactType, CancellationToken cancellationToken)
    {
      if (contactType == null)
      {
        throw new ArgumentNullException(nameof(contactType));
      }

      // Obtained outside the try, so a failure to get the data store is not logged by the handler
      // below.
      var dataStorageProvider = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

      try
      {
        // The caller's Modified value is kept as the check value that the update command matches
        // against, and a new timestamp is set before the command is built, so the new timestamp is
        // the one written. Modified stays changed on the object even if the update then fails.
        var concurrencyCheckDate = contactType.Modified;
        contactType.Modified = _dateTimeInformationService.Now;

        var updateCommand = GetUpdateCommand(dataStorageProvider, contactType, concurrencyCheckDate);

        var affectedRecords = await dataStorageProvider.GetDbCommandExecutionService().ExecuteNonQueryAsync(updateCommand, cancellationToken);

        // Decides from the affected row count and the old timestamp whether the update took
        // effect, and throws when it did not.
        ThrowExceptionIfUpdateFailed(contactType, affectedRecords, concurrencyCheckDate);
      }
      catch (Exception ex) when (ex.GetType() != typeof(DataStoreException) && ex.GetType() != typeof(DataStoreConcurrencyException))
      {
        // The filter compares exact types, so DataStoreException and DataStoreConcurrencyException
        // propagate unlogged, while any other exception, including subclasses of those two, is
        // logged here. The bare throw keeps the original stack trace.
        _logger.Error(ex, "Failure while storing contact type (async).");
        throw;
      }
    }
  }
}
