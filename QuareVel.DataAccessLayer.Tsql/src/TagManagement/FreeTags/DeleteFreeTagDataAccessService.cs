/*
 * Deletes one free tag row by its id from the patient-and-tests data store, with a synchronous and
 * an asynchronous entry point that follow the same steps. Each rejects an empty id, gets a started
 * database data store service, has GetDbDeleteCommand build a delete filtered on the tag's Id
 * column, and runs it as a non-query. Failures are logged and rethrown, except exceptions whose
 * exact type is DataStoreException, which reach the caller without a log entry. The class keeps no
 * per-call state; only the logger and the factory are held in fields.
 */
using System.Data;
using System.Runtime.CompilerServices;
using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.AdoNetCore.Contracts.Services.DML;
using QuareVel.DataAccessLayer.Contracts.TagManagement.Services.FreeTags;
using QuareVel.DataStore.Contracts.Model;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.TagManagement.Model;

namespace QuareVel.DataAccessLayer.Tsql.TagManagement.FreeTags;

internal class DeleteFreeTagDataAccessService : IDeleteFreeTagDataAccessService
{
    /// <summary>
    ///     Provides logging functionality
    /// </summary>
    private readonly ILogger _logger;

    /// <summary>
    ///     <see cref="IProvideDataStoreFactoryService" />
    /// </summary>
    private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;

    /// <summary>
    ///     Initializes a new instance of the <see cref="DeleteFreeTagDataAccessService" />
    /// </summary>
    /// <param name="logFactoryService">
    ///     The log factory service.
    /// </param>
    /// <param name="dataStoreFactoryService">
    ///     The data store factory service.
    /// </param>
    public DeleteFreeTagDataAccessService(ILogFactoryService logFactoryService, IProvideDataStoreFactoryService dataStoreFactoryService)
    {
        if (logFactoryService == null)
        {
            throw new ArgumentNullException(nameof(logFactoryService));
        }

        _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));

        _logger = logFactoryService.Create(Constants.LoggerName);
    }

    /// <summary>
    ///     Deletes the specified free tag.
    /// </summary>
    /// <param name="freeTagId">The free tag id.</param>
    public void Delete(Guid freeTagId)
    {
        // An empty id is rejected before the data store service is requested, so no data store
        // work is started for it.
        if (freeTagId == Guid.Empty)
        {
            throw new ArgumentOutOfRangeException(nameof(freeTagId));
        }

        var dataStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);

        try
        {
            var dbDeleteCommand = GetDbDeleteCommand(dataStoreService, freeTagId);
            // The number of affected rows is not checked, so deleting an id that has no row
            // completes without an error.
            dataStoreService.GetDbCommandExecutionService().ExecuteNonQuery(dbDeleteCommand);
        }
        catch (Exception exception) when (exception.GetType() != typeof(DataStoreException))
        {
            // The filter compares the exact runtime type, so a DataStoreException skips this log,
            // while a type derived from DataStoreException is still logged here.
            _logger.Error(exception, $"Failure while deleting free tag with ID \"{freeTagId}\" (sync).");
            throw;
        }
    }

    /// <summary>
    ///     Deletes the specified free tag.
    /// </summary>
    /// <param name="freeTagId">The free tag id.</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    public async Task DeleteAsync(Guid freeTagId, CancellationToken cancellationToken)
    {
        if (freeTagId == Guid.Empty)
        {
            throw new ArgumentOutOfRangeException(nameof(freeTagId));
        }

        var dataStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);

        try
        {
            var dbDeleteCommand = GetDbDeleteCommand(dataStoreService, freeTagId);
            // Cancellation goes through the token to the execution service; a cancellation
            // exception is not a DataStoreException, so it is logged as a failure and rethrown.
            await dataStoreService.GetDbCommandExecutionService().ExecuteNonQueryAsync(dbDeleteCommand, cancellationToken);
        }
        catch (Exception exception) when (exception.GetType() != typeof(DataStoreException))
        {
            _logger.Error(exception, $"Failure while deleting free tag with ID \"{freeTagId}\" (async).");
            throw;
        }
    }

    /// <summary>
    ///     Gets the database delete command.
    /// </summary>
    /// <param name="databaseStoreService">The database store service.</param>
    /// <param name="freeTagId">The free tag id.</param>
    /// <returns>A delete ADO.NET command</returns>
    /// <exception cref="System.ArgumentNullException">databaseStoreService</exception>
    /// <exception cref="System.ArgumentOutOfRangeException">freeTagId</exception>
    private static IDbCommand GetDbDeleteCommand(IProvideDatabaseDataStoreService databaseStoreService, Guid freeTagId)
    {
        if (databaseStoreService == null)
        {
            throw new ArgumentNullException(nameof(databaseStoreService));
        }

        // This repeats the public methods' check, so the helper on its own never builds a delete
        // whose filter is the empty id.
        if (freeTagId == Guid.Empty)
        {
            throw new ArgumentOutOfRangeException(nameof(freeTagId));
        }

        var dataManipulationService = databaseStoreService.GetDataManipulationService<FreeTag>();
        // The service returned by WhereColumnValue is kept and used below, so the delete command
        // carries the Id condition.
        dataManipulationService = dataManipulationService.WhereColumnValue(static tag => tag.Id, freeTagId);
        var deleteCommand = dataManipulationService.GetDeleteCommand(databaseStoreService);

        return deleteCommand;
    }
}
