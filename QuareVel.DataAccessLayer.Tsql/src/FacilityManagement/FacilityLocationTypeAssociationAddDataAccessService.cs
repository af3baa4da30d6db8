using System;
using System.Data;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.AdoNetCore.Contracts.Services.DML;
using QuareVel.DataAccessLayer.Contracts.FacilityManagement.Services;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.FacilityManagement.Model;
using QuareVel.Logger.Contracts.Services;

namespace QuareVel.DataAccessLayer.Tsql.FacilityManagement;

/// <summary>
/// Provides data access methods to the facility management system.
/// </summary>
internal class FacilityLocationTypeAssociationAddDataAccessService : IAddFacilityLocationTypeAssociationDataAccessService
{
    #region public methods

    /// <summary>
    /// Initializes a new instance of the <see cref="FacilityLocationTypeAssociationAddDataAccessService"/> class.
    /// </summary>
    /// <param name="logFactoryService">The logging service used for error reporting.</param>
    /// <param name="dataStoreFactoryService">The data store factory service used to provide a database store instance.</param>
    public FacilityLocationTypeAssociationAddDataAccessService(ILogFactoryService logFactoryService, IProvideDataStoreFactoryService dataStoreFactoryService)
    {
        ArgumentNullException.ThrowIfNull(logFactoryService);

        _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
        _logger = logFactoryService.Create(Constants.LoggerName);
    }

    /// <summary>
    /// Adds a new facility-locationType-association to a data store.
    /// </summary>
    /// <param name="association">FacilityLocationTypeAssociation that shall be added.</param>
    public void AddFacilityLocationTypeAssociation(FacilityLocationTypeAssociation association)
    {
        // Checked before a data store is started, so a null association costs no database work.
        ArgumentNullException.ThrowIfNull(association);

        var databaseStore = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);
        try
        {
            var insertCommand = GetDbCommand(databaseStore, association);
            // The affected row count is ignored; a failed insert is only noticed through an
            // exception from the execution service.
            databaseStore.GetDbCommandExecutionService().ExecuteNonQuery(insertCommand);
        }
        catch (Exception ex)
        {
            // Every failure, including data store exceptions, is logged and then rethrown
            // unchanged.
            _logger.Error(ex, "Failure while storing new facilityLocationTypeAssociation.");
            throw;
        }
    }

    /// <summary>
    /// Adds a new facility-locationType-association to a data store.
    /// </summary>
    /// <param name="association">FacilityLocationTypeAssociation that shall be added.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    public async Task AddFacilityLocationTypeAssociationAsync(FacilityLocationTypeAssociation association, CancellationToken cancellationToken)
    {
        ArgumentNullException.ThrowIfNull(association);

        var databaseStore = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);
        try
        {
            var insertCommand = GetDbCommand(databaseStore, association);
            await databaseStore.GetDbCommandExecutionService().ExecuteNonQueryAsync(insertCommand, cancellationToken);
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "Failure while storing new facilityLocationTypeAssociation.");
            throw;
        }
    }

    #endregion public methods


    #region private methods

    /// <summary>
    /// Builds an INSERT from the association; UseAllColumns means every mapped property of the
    /// model is written.
    /// </summary>
    private static IDbCommand GetDbCommand(IProvideDatabaseDataStoreService databaseStoreService, FacilityLocationTypeAssociation association)
    {
        ArgumentNullException.ThrowIfNull(databaseStoreService);
        ArgumentNullException.ThrowIfNull(association);

        var dataManipulationService = databaseStoreService.GetDataManipulationService<FacilityLocationTypeAssociation>();

        // include all columns for inserting the record
        var dataManipulationCommand = dataManipulationService
            .UseAllColumns()
            .GetInsertCommand(databaseStoreService, association);

        return dataManipulationCommand;
    }

    #endregion private methods


    #region private data

    private readonly ILogger _logger;
    private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;

    #endregion private data
}
