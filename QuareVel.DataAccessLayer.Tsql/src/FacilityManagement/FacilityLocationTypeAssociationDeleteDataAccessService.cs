/*
 * Removes rows that link a facility to a location type, either one specific pair or every row of a
 * facility. The pair methods filter the DELETE on both FacilityId and LocationTypeId and require
 * exactly one affected row. The by-facility methods filter on FacilityId alone and accept any
 * count, including zero. Each call gets a started database store from the factory service, lets a
 * private builder produce the command, runs it, and logs and rethrows failures with the facility
 * ID.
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
internal class FacilityLocationTypeAssociationDeleteDataAccessService : IDeleteFacilityLocationTypeAssociationDataAccessService
{
    #region public methods

    /// <summary>
    /// Initializes a new instance of the <see cref="FacilityLocationTypeAssociationDeleteDataAccessService"/> class.
    /// </summary>
    /// <param name="logFactoryService">The logging service used for error reporting.</param>
    /// <param name="dataStoreFactoryService">The data store factory service used to provide a database store instance.</param>
    public FacilityLocationTypeAssociationDeleteDataAccessService(ILogFactoryService logFactoryService, IProvideDataStoreFactoryService dataStoreFactoryService)
    {
        // The log factory is null-checked before Create is called on it. The data store factory is
        // checked inline as it is stored, so a missing one fails before any logger is created.
        ArgumentNullException.ThrowIfNull(logFactoryService);

        _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
        _logger = logFactoryService.Create(Constants.LoggerName);
    }

    /// <summary>
    /// Deletes a facilityLocationTypeAssociation.
    /// </summary>
    /// <param name="association">FacilityLocationTypeAssociation that shall be deleted.</param>
    /// <exception cref="DataStoreException">If operation failed.</exception>
    public void DeleteFacilityLocationTypeAssociation(FacilityLocationTypeAssociation association)
    {
        // Only a null association is rejected. Its FacilityId and LocationTypeId are not checked
        // and go into the filter as they are.
        ArgumentNullException.ThrowIfNull(association);

        // The store is fetched outside the try block, so a failure here is not logged by this
        // method.
        var databaseStore = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);
        try
        {
            var deleteCommand = GetDeleteFacilityLocationTypeAssociationCommand(databaseStore, association);
            var affectedRecords = databaseStore.GetDbCommandExecutionService().ExecuteNonQuery(deleteCommand);
            // Exactly one row must be removed. If no row matches both IDs, the count is 0 and a
            // DataStoreException is raised.
            if (affectedRecords != 1)
            {
                throw new DataStoreException("FacilityLocationTypeAssociation could not be deleted");
            }
        }
        catch (Exception ex) when (ex.GetType() != typeof(DataStoreException))
        {
            // The exact-type filter lets the count check's DataStoreException pass through
            // unlogged. The message reports only the FacilityId, not the LocationTypeId.
            _logger.Error(ex, $"Failure while deleting FacilityLocationTypeAssociation with ID \"{association.FacilityId}\".");
            throw;
        }
    }

    /// <summary>
    /// Deletes a FacilityLocationTypeAssociation.
    /// </summary>
    /// <param name="association">FacilityLocationTypeAssociation that shall be deleted.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <exception cref="DataStoreException">If operation failed.</exception>
    public async Task DeleteFacilityLocationTypeAssociationAsync(FacilityLocationTypeAssociation association, CancellationToken cancellationToken)
    {
        ArgumentNullException.ThrowIfNull(association);

        var databaseStore = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);
        try
        {
            var deleteCommand = GetDeleteFacilityLocationTypeAssociationCommand(databaseStore, association);
            var affectedRecords = await databaseStore.GetDbCommandExecutionService().ExecuteNonQueryAsync(deleteCommand, cancellationToken);
            if (affectedRecords != 1)
            {
                throw new DataStoreException("FacilityLocationTypeAssociation could not be deleted");
            }
        }
        catch (Exception ex)
        {
            // This catch has no filter, so the count check's DataStoreException is also logged
            // here before being rethrown.
            _logger.Error(ex, $"Failure while deleting FacilityLocationTypeAssociation with ID \"{association.FacilityId}\" async.");
            throw;
        }
    }

    /// <summary>
    /// Deletes a FacilityLocationTypeAssociation by facilityId.
    /// </summary>
    public void DeleteFacilityLocationTypeAssociationByFacilityId(Guid facilityId)
    {
        // Unlike the pair methods, neither this method nor its builder checks facilityId against
        // Guid.Empty, so an empty ID reaches the filter as it is.
        var databaseStore = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);
        try
        {
            var deleteCommand = GetDeleteFacilityLocationTypeAssociationByFacilityIdCommand(databaseStore, facilityId);

            // The affected-row count is discarded. Deleting zero rows, as for a facility with no
            // associations, or several rows both return normally, and only an exception signals
            // failure.
            databaseStore.GetDbCommandExecutionService().ExecuteNonQuery(deleteCommand);
        }
        catch (Exception ex) when (ex.GetType() != typeof(DataStoreException))
        {
            _logger.Error(ex, $"Failure while deleting FacilityLocationTypeAssociation by facilityId: \"{facilityId}\".");
            throw;
        }
    }

    /// <summary>
    /// Deletes a FacilityLocationTypeAssociation by facilityId.
    /// </summary>
    public async Task DeleteFacilityLocationTypeAssociationByFacilityIdAsync(Guid facilityId, CancellationToken cancellationToken)
    {
        var databaseStore = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);
        try
        {
            var deleteCommand = GetDeleteFacilityLocationTypeAssociationByFacilityIdCommand(databaseStore, facilityId);

            // As in the synchronous version, the count is discarded and only exceptions signal
            // failure. The filter keeps a DataStoreException from being logged here.
            await databaseStore.GetDbCommandExecutionService().ExecuteNonQueryAsync(deleteCommand, cancellationToken);
        }
        catch (Exception ex) when (ex.GetType() != typeof(DataStoreException))
        {
            _logger.Error(ex, $"Failure while deleting FacilityLocationTypeAssociation by facilityId: \"{facilityId}\" async.");
            throw;
        }
    }

    #endregion public methods


    #region private methods

    /// <summary>
    /// Filtering on FacilityId and LocationTypeId together targets a single association. For
    /// facility A, the row A with type X is matched, but A with type Y is not.
    /// </summary>
    private static IDbCommand GetDeleteFacilityLocationTypeAssociationCommand(IProvideDatabaseDataStoreService databaseStoreService, FacilityLocationTypeAssociation association)
    {
        ArgumentNullException.ThrowIfNull(databaseStoreService);
        ArgumentNullException.ThrowIfNull(association);

        var dataManipulationService = databaseStoreService.GetDataManipulationService<FacilityLocationTypeAssociation>();
        var deleteCommand = dataManipulationService
            .WhereColumnValue(s => s.FacilityId, association.FacilityId)
            .WhereColumnValue(s => s.LocationTypeId, association.LocationTypeId)
            .GetDeleteCommand(databaseStoreService);
        return deleteCommand;
    }

    /// <summary>
    /// With only the FacilityId filter, one statement removes every association of the facility.
    /// For facility A, rows A with X and A with Y both go.
    /// </summary>
    private static IDbCommand GetDeleteFacilityLocationTypeAssociationByFacilityIdCommand(IProvideDatabaseDataStoreService databaseStoreService, Guid facilityId)
    {
        ArgumentNullException.ThrowIfNull(databaseStoreService);

        var dataManipulationService = databaseStoreService.GetDataManipulationService<FacilityLocationTypeAssociation>();
        var deleteCommand = dataManipulationService
            .WhereColumnValue(s => s.FacilityId, facilityId)
            .GetDeleteCommand(databaseStoreService);
        return deleteCommand;
    }

    #endregion private methods


    #region private data

    /// <summary>
    /// Created once in the constructor and shared by all four public methods.
    /// </summary>
    private readonly ILogger _logger;

    /// <summary>
    /// Asked for a started database store on each call, so no store is held between calls.
    /// </summary>
    private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;

    #endregion private data
}
