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
/// Provides data access methods for changing a facility-locationType-association.
/// </summary>
internal class FacilityLocationTypeAssociationChangeDataAccessService : IChangeFacilityLocationTypeAssociationDataAccessService
{
    #region public methods

    /// <summary>
    /// Initializes a new instance of the <see cref="FacilityLocationTypeAssociationChangeDataAccessService"/> class.
    /// </summary>
    /// <param name="logFactoryService">The ILogFactoryService instance to use for logging</param>
    /// <param name="dataStoreFactoryService">IProvideDataStoreFactoryService instance used to create data store services.</param>
    public FacilityLocationTypeAssociationChangeDataAccessService(ILogFactoryService logFactoryService, IProvideDataStoreFactoryService dataStoreFactoryService)
    {
        ArgumentNullException.ThrowIfNull(logFactoryService);

        _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
        _logger = logFactoryService.Create(Constants.LoggerName);
    }

    /// <summary>
    /// Changes an already existing Facility LocationType association.
    /// </summary>
    /// <param name="association">The FacilityLocationTypeAssociation instance containing the new FacilityId and the new LocationId.</param>
    /// <param name="oldLocationTypeId">The former/previous locationId</param>
    /// <exception cref="DataStoreException">Thrown if the association could not be updated.</exception>
    public void ChangeFacilityLocationTypeAssociation(FacilityLocationTypeAssociation association, Guid oldLocationTypeId)
    {
        // The new values come from the association, while the row to change is found by its
        // FacilityId and the old location type id.
        ArgumentNullException.ThrowIfNull(association);

        var databaseStore = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);
        try
        {
            var updateCommand = GetUpdateFacilityLocationTypeAssociationCommand(databaseStore, association, oldLocationTypeId);
            var affectedRecords = databaseStore.GetDbCommandExecutionService().ExecuteNonQuery(updateCommand);
            // Anything but exactly one updated row throws from here.
            ThrowExceptionIfUpdateFailed(affectedRecords);
        }
        catch (Exception ex) when (ex.GetType() != typeof(DataStoreException) && ex.GetType() != typeof(DataStoreConcurrencyException))
        {
            _logger.Error(ex, "Failure while storing facilityLocationTypeAssociation.");
            throw;
        }
    }

    /// <summary>
    /// Changes an already existing facility to LocationType association async.
    /// </summary>
    /// <param name="association">The FacilityLocationTypeAssociation instance containing the new FacilityId and the new locationId.</param>
    /// <param name="oldLocationTypeId">The former/previous locationId</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <exception cref="DataStoreException">Thrown if the association could not be updated.</exception>
    public async Task ChangeFacilityLocationTypeAssociationAsync(FacilityLocationTypeAssociation association, Guid oldLocationTypeId, CancellationToken cancellationToken)
    {
        ArgumentNullException.ThrowIfNull(association);

        var databaseStore = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);
        try
        {
            var updateCommand = GetUpdateFacilityLocationTypeAssociationCommand(databaseStore, association, oldLocationTypeId);
            var affectedRecords = await databaseStore.GetDbCommandExecutionService().ExecuteNonQueryAsync(updateCommand, cancellationToken);
            ThrowExceptionIfUpdateFailed(affectedRecords);
        }
        catch (Exception ex) when (ex.GetType() != typeof(DataStoreException) && ex.GetType() != typeof(DataStoreConcurrencyException))
        {
            _logger.Error(ex, $"Failure while storing facilityLocationTypeAssociation async.");
            throw;
        }
    }

    #endregion public methods


    #region private methods

    /// <summary>
    /// The row is matched by the association's FacilityId plus the old location type id, and all
    /// columns are then set from the association, so the FacilityId itself is never changed by this
    /// update.
    /// </summary>
    private static IDbCommand GetUpdateFacilityLocationTypeAssociationCommand(IProvideDatabaseDataStoreService databaseStoreService, FacilityLocationTypeAssociation association, Guid oldLocationTypeId)
    {
        ArgumentNullException.ThrowIfNull(databaseStoreService);
        ArgumentNullException.ThrowIfNull(association);

        var dataManipulationService = databaseStoreService.GetDataManipulationService<FacilityLocationTypeAssociation>();

        // include all columns for updating the record
        var dataManipulationCommand = dataManipulationService
            .UseAllColumns()
            .WhereColumnValue(u => u.FacilityId, association.FacilityId)
            .WhereColumnValue(u => u.LocationTypeId, oldLocationTypeId)
            .GetUpdateCommand(databaseStoreService, association);

        return dataManipulationCommand;
    }

    /// <summary>
    /// Turns the row count into the single-row rule: a negative count is invalid, zero means no
    /// match, more than one means several rows changed.
    /// </summary>
    private void ThrowExceptionIfUpdateFailed(int affectedRecords)
    {
        // A negative count is not a valid result here and is reported as an argument error, which
        // the caller's catch logs.
        if (affectedRecords < 0)
        {
            throw new ArgumentOutOfRangeException(nameof(affectedRecords));
        }

        if (affectedRecords == 0)
        {
            // Only this case logs itself, because the caller's filter skips DataStoreException.
            var noRecordsExc = new DataStoreException("The record that shall be updated doesn't exist.");
            _logger.Error(noRecordsExc);
            throw noRecordsExc;
        }

        if (affectedRecords > 1)
        {
            // This is thrown after the update has run, so the rows are already changed; the
            // exception only reports it.
            throw new DataStoreException("Multiple records have been updated instead of one record only!");
        }
    }

    #endregion private methods


    #region private data

    private readonly ILogger _logger;

    private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;

    #endregion private data
}
