using System;
using System.Data;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.AdoNetCore.Contracts.Services.DML;
using QuareVel.DataAccessLayer.Contracts.ContactTypeManagement.Services;
using QuareVel.DataStore.Contracts.Model;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.PatientManagement.Model;

namespace QuareVel.DataAccessLayer.Tsql.ContactTypeManagement.Services
{
  /// <summary>
  /// Deletes contact types by Id and treats anything other than exactly one deleted row as a
  /// failure.
  /// </summary>
  internal class DeleteContactTypeDataAccessService : IDeleteContactTypeDataAccessService
  {
    /// <summary>	The logger. </summary>
    private readonly ILogger _logger;

    /// <summary>	The data store factory service. </summary>
    private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;

    public DeleteContactTypeDataAccessService(
      ILogFactoryService logFactoryService,
      IProvideDataStoreFactoryService dataStoreFactoryService)
    {
      if (logFactoryService == null)
      {
        throw new ArgumentNullException(nameof(logFactoryService));
      }

      _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));

      _logger = logFactoryService.Create(Constants.LoggerName);
    }

    /// <summary>Deletes an existing contact type test.</summary>
    /// <param name="contactTypeId">Identifier for the contact type test.</param>
    public void Delete(Guid contactTypeId)
    {
      // An empty Id is rejected before any data store is started.
      if (contactTypeId == Guid.Empty)
      {
        throw new ArgumentOutOfRangeException(nameof(contactTypeId));
      }

      var dataStorageProvider = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);
      try
      {
        var deleteCommand = GetDeleteCommand(dataStorageProvider, contactTypeId);

        var affectedRecords = dataStorageProvider.GetDbCommandExecutionService().ExecuteNonQuery(deleteCommand);

        // Zero rows means the Id did not exist; more than one means the Id was not unique. Both
        // throw DataStoreException.
        switch (affectedRecords)
        {
          case 1:
            // Success
            break;
          default:
            throw new DataStoreException("ContactType could not be deleted");
        }
      }
      catch (Exception ex)
        when (ex.GetType() != typeof(DataStoreException))
      {
        _logger.Error(ex, $"Failure while deleting contact type with ID \"{contactTypeId}\".");
        throw;
      }
    }

    /// <summary>Deletes an existing contact type test asynchronously.</summary>
    /// <param name="contactTypeId">Identifier for the contact type test.</param>
    /// <param name="cancellationToken">A cancellation token.</param>
    public async Task DeleteAsync(Guid contactTypeId, CancellationToken cancellationToken)
    {
      if (contactTypeId == Guid.Empty)
      {
        throw new ArgumentOutOfRangeException(nameof(contactTypeId));
      }

      var dataStorageProvider = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);
      try
      {
        var deleteCommand = GetDeleteCommand(dataStorageProvider, contactTypeId);

        var affectedRecords = await dataStorageProvider.GetDbCommandExecutionService().ExecuteNonQueryAsync(deleteCommand, cancellationToken);

        // The asynchronous path uses the same rule: exactly one deleted row counts as success.
        switch (affectedRecords)
        {
          case 1:
            // Success
            break;
          default:
            throw new DataStoreException("ContactType could not be deleted (async)");
        }
      }
      catch (Exception ex)
        when (ex.GetType() != typeof(DataStoreException))
      {
        _logger.Error(ex, $"Failure while deleting contact type with ID \"{contactTypeId}\" async.");
        throw;
      }
    }

    /// <summary>	Gets a delete command. </summary>
    /// <exception cref="ArgumentNullException">Thrown when one or more required arguments are null.</exception>
    /// <param name="databaseStoreService">	The database store service. </param>
    /// <param name="contactTypeId">	Identifier for the contact type test. </param>
    /// <returns>	The delete command. </returns>
    private static IDbCommand GetDeleteCommand(IProvideDatabaseDataStoreService databaseStoreService, Guid contactTypeId)
    {
      if (databaseStoreService == null)
      {
        throw new ArgumentNullException(nameof(databaseStoreService));
      }

      // This is repeated here because the method builds a WHERE clause on Id, and an empty Id must
      // never reach it.
      if (contactTypeId == Guid.Empty)
      {
        throw new ArgumentOutOfRangeException(nameof(contactTypeId));
      }

      // Get a service instance that can build simple insert, select, update and delete queries
      // without coding them manually.
      IProvideDataManipulationCommandService<ContactType> dbCommandHandler =
        databaseStoreService.GetDataManipulationService<ContactType>();

      // The only condition is Id, so the delete relies on Id being unique.
      var selectCommand =
        dbCommandHandler
          .WhereColumnValue(p => p.Id, contactTypeId)
          .GetDeleteCommand(databaseStoreService);

      return selectCommand;
    }
  }
}
