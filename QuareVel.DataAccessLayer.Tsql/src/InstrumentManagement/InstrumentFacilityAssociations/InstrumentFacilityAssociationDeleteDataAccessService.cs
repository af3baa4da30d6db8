/*
 * Deletes instrument–facility association rows that match either an instrument ID or a facility
 * ID, with a sync and an async form of each. Every public method rejects Guid.Empty, gets a
 * started database store and builds a filtered delete through one of the two private builders. It
 * then executes that delete as a non-query and ignores the affected-row count, so matching no rows
 * is not an error. Exceptions are logged and rethrown, except those whose exact runtime type is
 * DataStoreException, which propagate without being logged.
 */
using System;
using System.Data;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.AdoNetCore.Contracts.Services.DML;
using QuareVel.DataAccessLayer.Contracts.InstrumentManagement.Services.InstrumentFacilityAssociations;
using QuareVel.DataStore.Contracts.Model;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Logger.Contracts.Services;

namespace QuareVel.DataAccessLayer.Tsql.InstrumentManagement.InstrumentFacilityAssociations;

using Model = QuareVel.InstrumentManagement.Model;

/// <inheritdoc cref="IDeleteInstrumentFacilityAssociationDataAccessService" />
internal class InstrumentFacilityAssociationDeleteDataAccessService : IDeleteInstrumentFacilityAssociationDataAccessService
{
    /// <summary>
    /// Created in the constructor under Constants.LoggerName and written to only from the catch
    /// blocks.
    /// </summary>
    private readonly ILogger _logger;
    /// <summary>
    /// Asked for a started database store on every delete call.
    /// </summary>
    private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;

    /// <summary>
    /// Initializes a new instance of the <see cref="InstrumentFacilityAssociationDeleteDataAccessService" /> class.
    /// </summary>
    /// <param name="logFactoryService">The logger service.</param>
    /// <param name="dataStoreFactoryService">The DataStore factory service.</param>
    /// <exception cref="System.ArgumentNullException">
    /// logFactoryService
    /// or
    /// dataStoreFactoryService
    /// </exception>
    public InstrumentFacilityAssociationDeleteDataAccessService(ILogFactoryService logFactoryService, IProvideDataStoreFactoryService dataStoreFactoryService)
    {
        // Only the logger made from this factory is kept. The factory is null-checked first so
        // that Create is never called on null.
        if (logFactoryService is null) throw new ArgumentNullException(nameof(logFactoryService));
        _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
        _logger = logFactoryService.Create(Constants.LoggerName);
    }

    /// <inheritdoc />
    public void DeleteInstrumentFacilityAssociationsByInstrumentId(Guid instrumentId)
    {
        // An empty GUID throws ArgumentOutOfRangeException before any store is requested, so a
        // delete with that value is never issued.
        if (instrumentId == Guid.Empty) throw new ArgumentOutOfRangeException(nameof(instrumentId));

        // The store is obtained outside the try, so failures in getting it are not logged here.
        var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);
        try
        {
            var deleteInstrumentFacilityAssociationCommand = GetDeleteByInstrumentIdCommand(databaseStoreService, instrumentId);

            // The affected-row count is discarded, so deleting zero, one or many associations all
            // complete normally.
            databaseStoreService.GetDbCommandExecutionService().ExecuteNonQuery(deleteInstrumentFacilityAssociationCommand);
        }
        catch (Exception ex) when (ex.GetType() != typeof(DataStoreException))
        {
            // The catch filter compares exact types, so a subclass of DataStoreException is still
            // logged here. Only an exception whose type is exactly DataStoreException bypasses the
            // log.
            _logger.Error(ex, $"Failure while deleting InstrumentFacilityAssociation with by instrument ID \"{instrumentId}\".");
            throw;
        }
    }

    /// <inheritdoc />
    public async Task DeleteInstrumentFacilityAssociationsByInstrumentIdAsync(Guid instrumentId, CancellationToken cancellationToken)
    {
        // Same Guid.Empty guard as the sync version, thrown before any await.
        if (instrumentId == Guid.Empty) throw new ArgumentOutOfRangeException(nameof(instrumentId));

        var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);
        try
        {
            var deleteInstrumentFacilityAssociationCommand = GetDeleteByInstrumentIdCommand(databaseStoreService, instrumentId);

            // The discard makes it explicit that the row count is ignored; this matches the
            // facility-ID async delete, which drops the result implicitly.
            _ = await databaseStoreService.GetDbCommandExecutionService().ExecuteNonQueryAsync(deleteInstrumentFacilityAssociationCommand, cancellationToken);
        }
        catch (Exception ex) when (ex.GetType() != typeof(DataStoreException))
        {
            _logger.Error(ex, $"Failure while deleting InstrumentFacilityAssociation with by instrument ID \"{instrumentId}\".");
            throw;
        }
    }

    /// <inheritdoc />
    public void DeleteInstrumentFacilityAssociationsByFacilityId(Guid facilityId)
    {
        // Rejects an empty facility GUID before any store is requested.
        if (facilityId == Guid.Empty) throw new ArgumentOutOfRangeException(nameof(facilityId));

        var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);
        try
        {
            var deleteInstrumentFacilityAssociationCommand = GetDeleteByFacilityIdCommand(databaseStoreService, facilityId);

            databaseStoreService.GetDbCommandExecutionService().ExecuteNonQuery(deleteInstrumentFacilityAssociationCommand);
        }
        catch (Exception ex) when (ex.GetType() != typeof(DataStoreException))
        {
            // Reached for every exception except one whose exact type is DataStoreException; the
            // facility ID is included in the message.
            _logger.Error(ex, $"Failure while deleting InstrumentFacilityAssociation with by facility ID \"{facilityId}\".");
            throw;
        }
    }

    /// <inheritdoc />
    public async Task DeleteInstrumentFacilityAssociationsByFacilityIdAsync(Guid facilityId, CancellationToken cancellationToken)
    {
        // This guard is the same Guid.Empty check as the others, split across two lines.
        if (facilityId == 
            Guid.Empty) throw new ArgumentOutOfRangeException(nameof(facilityId));

        var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);
        try
        {
            var deleteInstrumentFacilityAssociationCommand = GetDeleteByFacilityIdCommand(databaseStoreService, facilityId);

            await databaseStoreService.GetDbCommandExecutionService().ExecuteNonQueryAsync(deleteInstrumentFacilityAssociationCommand, cancellationToken);
        }
        catch (Exception ex) when (ex.GetType() != typeof(DataStoreException))
        {
            _logger.Error(ex, $"Failure while deleting InstrumentFacilityAssociation with by facility ID \"{facilityId}\".");
            throw;
        }
    }

    /// <summary>
    /// Gets the delete database command by instrument ID.
    /// </summary>
    /// <param name="databaseStoreService">The data store service.</param>
    /// <param name="instrumentId">The instrument identifier.</param>
    private IDbCommand GetDeleteByInstrumentIdCommand(IProvideDatabaseDataStoreService databaseStoreService, Guid instrumentId)
    {
        // The builder keeps the null check for direct callers, because the public methods always
        // pass a store obtained from the factory.
        if (databaseStoreService is null) throw new ArgumentNullException(nameof(databaseStoreService));

        var instrumentFacilityAssociationDataProvider = databaseStoreService.GetDataManipulationService<Model.InstrumentFacilityAssociation>();
        // WhereColumnValue restricts the delete to rows whose InstrumentId equals the given ID.
        // Without it, GetDeleteCommand would be built with no filter from this chain.
        var deleteInstrumentMeasurementPresetCommand = instrumentFacilityAssociationDataProvider.WhereColumnValue(assoc => assoc.InstrumentId, instrumentId).GetDeleteCommand(databaseStoreService);

        return deleteInstrumentMeasurementPresetCommand;
    }

    /// <summary>
    /// Gets the delete database command by facility ID.
    /// </summary>
    /// <param name="databaseStoreService">The data store service.</param>
    /// <param name="facilityId">The facility identifier.</param>
    private IDbCommand GetDeleteByFacilityIdCommand(IProvideDatabaseDataStoreService databaseStoreService, Guid facilityId)
    {
        if (databaseStoreService is null) throw new ArgumentNullException(nameof(databaseStoreService));

        var instrumentFacilityAssociationDataProvider = databaseStoreService.GetDataManipulationService<Model.InstrumentFacilityAssociation>();
        // This builder is the same as the instrument builder, but it filters on FacilityId, so
        // every association of that facility is removed.
        var deleteInstrumentMeasurementPresetCommand = instrumentFacilityAssociationDataProvider.WhereColumnValue(assoc => assoc.FacilityId, facilityId).GetDeleteCommand(databaseStoreService);

        return deleteInstrumentMeasurementPresetCommand;
    }

}
