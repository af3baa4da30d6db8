/*
 * Deletes patient risk indicator rows through a database data store. A call targets either one
 * row, matched by both a risk indicator ID and a patient ID, or every row for one patient, and
 * each form has a sync and an async method. Each public method rejects empty GUIDs, gets the
 * started store under the DataStorePatientAndTests key, and builds its delete command with the
 * shared private builder. It then runs that command as a non-query. When building or running
 * fails, the handlers log the IDs involved and rethrow with `throw;`, so callers still get the
 * original exception and stack trace.
 */
namespace QuareVel.DataAccessLayer.Tsql.RiskIndicatorManagement;

using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.AdoNetCore.Contracts.Services.DML;
using QuareVel.DataAccessLayer.Contracts.RiskIndicatorManagement.Services;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.RiskIndicatorManagement.Model;
using System;
using System.Data;
using System.Threading;
using System.Threading.Tasks;


/// <summary>
/// Class providing delete services for <see cref="PatientRiskIndicator"/> objects using TSQL.
/// </summary>
internal class PatientRiskIndicatorDeleteDataAccessService : IDeletePatientRiskIndicatorDataAccessService
{
    /// <summary>
    /// Local <see cref="ILogger"/> instance.
    /// </summary>
    private readonly ILogger _logger;

    /// <summary>
    /// Local <see cref="IProvideDataStoreFactoryService"/> instance.
    /// </summary>
    private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;


    /// <summary>
    /// Initialization constructor.
    /// </summary>
    /// <param name="logFactoryService">The <see cref="ILogFactoryService"/> to use in this class.</param>
    /// <param name="dataStoreFactoryService">The <see cref="IProvideDataStoreFactoryService"/> to use in this class.</param>
    /// <exception cref="ArgumentNullException" />
    public PatientRiskIndicatorDeleteDataAccessService
    (
        ILogFactoryService logFactoryService,
        IProvideDataStoreFactoryService dataStoreFactoryService
    )
    {
        if (logFactoryService == null)
        {
            throw new ArgumentNullException(nameof(logFactoryService));
        }

        // This assignment throws before any logger is created, so a null data store factory fails
        // without touching the log factory.
        _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
        _logger = logFactoryService.Create(Constants.LoggerName);
    }


    /// <inheritdoc/>
    public void DeletePatientRiskIndicator
    (
        Guid riskIndicatorId,
        Guid patientId
    )
    {
        // An empty GUID is rejected here, before the data store is fetched. A default-initialised
        // ID therefore fails fast and never reaches the query filter.
        if (riskIndicatorId == Guid.Empty)
        {
            throw new ArgumentOutOfRangeException(nameof(riskIndicatorId));
        }
        if (patientId == Guid.Empty)
        {
            throw new ArgumentOutOfRangeException(nameof(patientId));
        }

        // The store is fetched outside the try block, so a failure to get or start it is not
        // logged by this method's handler.
        var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);

        try
        {
            var databaseCommand = GetDeletePatientRiskIndicatorCommand(databaseStoreService, riskIndicatorId, patientId);
            databaseStoreService.GetDbCommandExecutionService().ExecuteNonQuery(databaseCommand);
        }
        catch (Exception ex) when (ex.GetType() != typeof(DataStore.Contracts.Model.DataStoreException))
        {
            // The filter compares the exact runtime type. A DataStoreException is therefore not
            // caught here and propagates without being logged by this method, but types derived
            // from it still enter this handler and are logged.
            _logger.Error(ex, $"Failure while deleting patientRiskIndicator with risk indicator ID \"{riskIndicatorId}\" and patient ID \"{patientId}\".");
            throw;
        }
    }

    /// <inheritdoc/>
    public async Task DeletePatientRiskIndicatorAsync
    (
        Guid riskIndicatorId,
        Guid patientId,
        CancellationToken cancellationToken
    )
    {
        if (riskIndicatorId == Guid.Empty)
        {
            throw new ArgumentOutOfRangeException(nameof(riskIndicatorId));
        }
        if (patientId == Guid.Empty)
        {
            throw new ArgumentOutOfRangeException(nameof(patientId));
        }

        var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);

        try
        {
            var databaseCommand = GetDeletePatientRiskIndicatorCommand(databaseStoreService, riskIndicatorId, patientId);
            // The caller's cancellation token goes straight to execution. Cancelling at this point
            // surfaces through the handler below.
            await databaseStoreService.GetDbCommandExecutionService().ExecuteNonQueryAsync(databaseCommand, cancellationToken);
        }
        catch (Exception ex)
        {
            // This handler has no type filter, so every exception, a cancellation included, is
            // logged before it is rethrown.
            _logger.Error(ex, $"Failure while deleting patientRiskIndicator with risk indicator ID \"{riskIndicatorId}\" and patient ID \"{patientId}\" (async).");
            throw;
        }
    }
    

    /// <inheritdoc/>
    public void DeletePatientRiskIndicatorByPatientId
    (
        Guid patientId
    )
    {
        if (patientId == Guid.Empty)
        {
            throw new ArgumentOutOfRangeException(nameof(patientId));
        }

        var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);

        try
        {
            // Passing null for the risk indicator ID makes the builder add only the PatientId
            // condition, so the command covers every row for that patient.
            var databaseCommand = GetDeletePatientRiskIndicatorCommand(databaseStoreService, null, patientId);
            databaseStoreService.GetDbCommandExecutionService().ExecuteNonQuery(databaseCommand);
        }
        catch (Exception ex) when (ex.GetType() != typeof(DataStore.Contracts.Model.DataStoreException))
        {
            _logger.Error(ex, $"Failure while deleting patientRiskIndicator with patient ID \"{patientId}\".");
            throw;
        }
    }

    /// <inheritdoc/>
    public async Task DeletePatientRiskIndicatorByPatientIdAsync
    (
        Guid patientId,
        CancellationToken cancellationToken
    )
    {
        if (patientId == Guid.Empty)
        {
            throw new ArgumentOutOfRangeException(nameof(patientId));
        }

        var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);

        try
        {
            var databaseCommand = GetDeletePatientRiskIndicatorCommand(databaseStoreService, null, patientId);
            await databaseStoreService.GetDbCommandExecutionService().ExecuteNonQueryAsync(databaseCommand, cancellationToken);
        }
        catch (Exception ex) when (ex.GetType() != typeof(DataStore.Contracts.Model.DataStoreException))
        {
            _logger.Error(ex, $"Failure while deleting patientRiskIndicator with patient ID \"{patientId}\" (async).");
            throw;
        }
    }


    /// <summary>
    /// Prepares the SQL command for executing a delete operation for the specified <see cref="PatientRiskIndicator"/> object and 
    /// its <see cref="PatientRiskIndicator.RiskIndicatorId"/> and <see cref="PatientRiskIndicator.PatientId"/> value.
    /// </summary>
    /// <param name="databaseStoreService">The database data store service with valid connection.</param>
    /// <param name="riskIndicatorId">The risk indicator ID of the object to delete.</param>
    /// <param name="patientId">The patient ID of the object to delete.</param>
    /// <returns>The command object for API interaction.</returns>
    private static IDbCommand GetDeletePatientRiskIndicatorCommand
    (
        IProvideDatabaseDataStoreService databaseStoreService,
        Guid? riskIndicatorId,
        Guid? patientId
    )
    {
        if (databaseStoreService == null)
        {
            throw new ArgumentNullException(nameof(databaseStoreService));
        }
        // With nullable GUIDs, null compared to Guid.Empty is false, so null passes this check.
        // Only an explicit empty GUID throws. For example, (null, P) passes and (Guid.Empty, P)
        // throws.
        if (riskIndicatorId == Guid.Empty)
        {
            throw new ArgumentOutOfRangeException(nameof(riskIndicatorId));
        }
        if (patientId == Guid.Empty)
        {
            throw new ArgumentOutOfRangeException(nameof(patientId));
        }

        var dataManipulationService = databaseStoreService
            .GetDataManipulationService<PatientRiskIndicator>();

        // A condition is added only for each ID that has a value. For example, (R, P) adds both
        // RiskIndicatorId and PatientId conditions, while (null, P) adds only PatientId.
        if (riskIndicatorId.HasValue)
        {
            // The result of WhereColumnValue is assigned back, so the next condition and
            // GetDeleteCommand are applied to the returned service.
            dataManipulationService = dataManipulationService.WhereColumnValue(s => s.RiskIndicatorId, riskIndicatorId);
        }
        if (patientId.HasValue)
        {
            dataManipulationService = dataManipulationService.WhereColumnValue(s => s.PatientId, patientId);
        }

        // The same store is passed in again to create the command. Callers then run it through
        // that store's command execution service.
        var result = dataManipulationService.GetDeleteCommand(databaseStoreService);

        return result;
    }
}
