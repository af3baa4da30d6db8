/*
 * Deletes a single facility row, selected by its ID, through a database store that the factory
 * service hands out already started. The synchronous and asynchronous methods follow the same
 * path. Each validates the ID, has GetDeleteFacilityCommand build a DELETE filtered on Id, runs
 * it, and treats any affected-row count other than one as failure. Other failures are logged with
 * the facility ID and rethrown unchanged.
 */
using System;
using System.Data;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.AdoNetCore.Contracts.Services.DML;
using QuareVel.DataAccessLayer.Contracts.FacilityManagement.Services;
using QuareVel.DataStore.Contracts.Model;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.FacilityManagement.Model;
using QuareVel.Logger.Contracts.Services;

namespace QuareVel.DataAccessLayer.Tsql.FacilityManagement;

/// <summary>
/// Provides data access methods to the facility management system.
/// </summary>
internal class FacilityDeleteDataAccessService : IDeleteFacilityDataAccessService
{
    #region public methods

    /// <summary>
    /// Initializes a new instance of the <see cref="FacilityDeleteDataAccessService"/> class.
    /// </summary>
    /// <param name="logFactoryService">The logging service used for error reporting.</param>
    /// <param name="dataStoreFactoryService">The data store factory service used to provide a database store instance.</param>
    public FacilityDeleteDataAccessService(ILogFactoryService logFactoryService, IProvideDataStoreFactoryService dataStoreFactoryService)
    {
        // The log factory is null-checked first because Create is called on it below. The data
        // store factory is checked inline while it is being stored.
        ArgumentNullException.ThrowIfNull(logFactoryService);

        _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
        _logger = logFactoryService.Create(Constants.LoggerName);
    }

    /// <summary>
    /// Deletes a facility.
    /// </summary>
    /// <param name="facilityId">Id of the facility that shall be deleted.</param>
    /// <exception cref="DataStoreException">If operation failed.</exception>
    public void DeleteFacility(Guid facilityId)
    {
        // An empty GUID is rejected before a store is fetched, so no command is built or run for
        // it.
        if (facilityId == Guid.Empty)
        {
            throw new ArgumentOutOfRangeException(nameof(facilityId));
        }

        // The store is fetched outside the try block, so a failure to get a started store is not
        // logged by this method.
        var databaseStore = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);
        try
        {
            var deleteCommand = GetDeleteFacilityCommand(databaseStore, facilityId);
            var affectedRecords = databaseStore.GetDbCommandExecutionService().ExecuteNonQuery(deleteCommand);

            // Only exactly one deleted row counts as success. A count of 0 (no row with that Id)
            // or 2 both raise DataStoreException.
            if (affectedRecords != 1)
            {
                throw new DataStoreException("Facility could not be deleted");
            }
        }
        catch (Exception ex) when (ex.GetType() != typeof(DataStoreException))
        {
            // The catch filter compares the exact type. The DataStoreException from the count
            // check therefore passes through unlogged, while any other exception, including one
            // derived from DataStoreException, is logged. The bare throw keeps the original stack
            // trace.
            _logger.Error(ex, $"Failure while deleting facility with ID \"{facilityId}\".");
            throw;
        }
    }

    /// <summary>
    /// Deletes a facility asynchronously.
    /// </summary>
    /// <param name="facilityId">Id of the facility that shall be deleted.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <exception cref="DataStoreException">If operation failed.</exception>
    public async Task DeleteFacilityAsync(Guid facilityId, CancellationToken cancellationToken)
    {
        if (facilityId == Guid.Empty)
        {
            throw new ArgumentOutOfRangeException(nameof(facilityId));
        }

        var databaseStore = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);
        try
        {
            var deleteCommand = GetDeleteFacilityCommand(databaseStore, facilityId);
            var affectedRecords = await databaseStore.GetDbCommandExecutionService().ExecuteNonQueryAsync(deleteCommand, cancellationToken);

            if (affectedRecords != 1)
            {
                throw new DataStoreException("Facility could not be deleted");
            }
        }
        catch (Exception ex)
        {
            // This catch has no filter, so unlike DeleteFacility it also logs the count check's
            // DataStoreException before rethrowing it.
            _logger.Error(ex, $"Failure while deleting facility with ID \"{facilityId}\".");
            throw;
        }
    }

    #endregion public methods


    #region private methods

    /// <summary>
    /// Builds the DELETE through the Facility data manipulation service with a single Id filter. It
    /// repeats the null and empty-ID checks, so it keeps its preconditions even when called on its
    /// own.
    /// </summary>
    private static IDbCommand GetDeleteFacilityCommand(IProvideDatabaseDataStoreService databaseStoreService, Guid facilityId)
    {
        ArgumentNullException.ThrowIfNull(databaseStoreService);

        if (facilityId == Guid.Empty)
        {
            throw new ArgumentOutOfRangeException(nameof(facilityId));
        }

        var dataManipulationService = databaseStoreService.GetDataManipulationService<Facility>();
        var deleteCommand = dataManipulationService.WhereColumnValue(s => s.Id, facilityId).GetDeleteCommand(databaseStoreService);
        return deleteCommand;
    }

    #endregion private methods


    #region private data

    /// <summary>
    /// Created once in the constructor from Constants.LoggerName and used by both delete methods.
    /// </summary>
    private readonly ILogger _logger;

    /// <summary>
    /// Asked for a started database store on every call rather than once per instance.
    /// </summary>
    private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;

    #endregion private data
}
