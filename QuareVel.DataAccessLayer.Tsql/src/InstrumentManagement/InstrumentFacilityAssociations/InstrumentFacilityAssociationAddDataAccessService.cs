/*
 * Inserts instrument–facility association records into the database data store. Each item in the
 * input becomes its own insert command. Both the sync and async entry points get a started
 * database store from the factory. They then walk the associations, build an insert for each
 * non-null one through GetDbCommand, and execute it as a non-query. Any exception is logged and
 * rethrown unchanged. This code does not undo rows that were inserted before a failing item.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.AdoNetCore.Contracts.Services.DML;
using QuareVel.DataAccessLayer.Contracts.InstrumentManagement.Services.InstrumentFacilityAssociations;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Logger.Contracts.Services;

namespace QuareVel.DataAccessLayer.Tsql.InstrumentManagement.InstrumentFacilityAssociations;

using Model = QuareVel.InstrumentManagement.Model;

/// <inheritdoc cref="IAddInstrumentFacilityAssociationDataAccessService" />
internal class InstrumentFacilityAssociationAddDataAccessService : IAddInstrumentFacilityAssociationDataAccessService
{
    /// <summary>
    /// Created once in the constructor under Constants.LoggerName and used only to record failures
    /// in the catch blocks.
    /// </summary>
    private readonly ILogger _logger;
    /// <summary>
    /// A started database store is requested from this factory on every call rather than being
    /// cached in a field.
    /// </summary>
    private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;

    /// <summary>
    /// Initializes a new instance of the <see cref="InstrumentFacilityAssociationAddDataAccessService" /> class.
    /// </summary>
    /// <param name="logFactoryService">The logger service.</param>
    /// <param name="dataStoreFactoryService">The DataStore factory service.</param>
    /// <exception cref="System.ArgumentNullException">
    /// logFactoryService
    /// or
    /// dataStoreFactoryService
    /// </exception>
    public InstrumentFacilityAssociationAddDataAccessService(ILogFactoryService logFactoryService, IProvideDataStoreFactoryService dataStoreFactoryService)
    {
        // Only the logger made from logFactoryService is kept. The factory itself is checked here
        // so that a null argument gives an ArgumentNullException instead of failing at the Create
        // call below.
        if (logFactoryService is null) throw new ArgumentNullException(nameof(logFactoryService));
        _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
        _logger = logFactoryService.Create(Constants.LoggerName);
    }

    /// <inheritdoc />
    public void AddInstrumentFacilityAssociations(IEnumerable<Model.InstrumentFacilityAssociation> instrumentFacilityAssociations)
    {
        // A null sequence is rejected before any store is requested. An empty sequence passes and
        // simply executes no commands.
        if (instrumentFacilityAssociations is null) throw new ArgumentNullException(nameof(instrumentFacilityAssociations));

        // The store is obtained outside the try, so a failure here propagates without being logged
        // by this method.
        var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);
        try
        {
            // The sequence is enumerated once. Each association is inserted by its own command,
            // executed immediately before the next item is read.
            foreach (var association in instrumentFacilityAssociations)
            {
                // Null items are skipped silently, so GetDbCommand's own null check is never hit
                // from here. For example, the input [a, null, b] produces two inserts.
                if (association is null) continue;
                var createIdsAndStrengthsForRiskFactorsCommand = GetDbCommand(databaseStoreService, association);
                // The affected-row count returned by ExecuteNonQuery is not checked.
                databaseStoreService.GetDbCommandExecutionService().ExecuteNonQuery(createIdsAndStrengthsForRiskFactorsCommand);
            }
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "Failure while storing new InstrumentFacilityAssociation.");
            // A bare throw rethrows the original exception with its stack trace intact.
            throw;
        }
    }

    /// <inheritdoc />
    public async Task AddInstrumentFacilityAssociationsAsync(IEnumerable<Model.InstrumentFacilityAssociation> instrumentFacilityAssociations, CancellationToken cancellationToken)
    {
        // Same guard as the sync version: null is rejected, and an empty sequence executes
        // nothing.
        if (instrumentFacilityAssociations is null) throw new ArgumentNullException(nameof(instrumentFacilityAssociations));

        var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);
        try
        {
            foreach (var association in instrumentFacilityAssociations)
            {
                if (association is null) continue;

                var createIdsAndStrengthsForRiskFactorsCommand = GetDbCommand(databaseStoreService, association);
                // The cancellation token is only passed to each execution. No separate
                // cancellation check runs between items.
                await databaseStoreService.GetDbCommandExecutionService().ExecuteNonQueryAsync(createIdsAndStrengthsForRiskFactorsCommand, cancellationToken);
            }
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "Failure while storing new InstrumentFacilityAssociation.");
            throw;
        }
    }

    /// <summary>
    /// Asks the store for the data manipulation service of the association model and builds an
    /// insert with UseAllColumns, so every mapped column takes its value from the given
    /// association.
    /// </summary>
    private static IDbCommand GetDbCommand(IProvideDatabaseDataStoreService databaseStoreService, Model.InstrumentFacilityAssociation association)
    {
        // Both null guards repeat checks the callers already make; they matter only if this method
        // is called from elsewhere.
        if (databaseStoreService is null) throw new ArgumentNullException(nameof(databaseStoreService));
        if (association is null) throw new ArgumentNullException(nameof(association));


        var dataProvider = databaseStoreService.GetDataManipulationService<Model.InstrumentFacilityAssociation>();
        var insertCommand = dataProvider.UseAllColumns().GetInsertCommand(databaseStoreService, association);

        return insertCommand;
    }

}
