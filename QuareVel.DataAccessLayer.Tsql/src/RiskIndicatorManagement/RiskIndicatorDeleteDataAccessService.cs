/*
 * Deletes one risk indicator row by its Guid, synchronously or asynchronously. Each public method
 * rejects Guid.Empty, starts a database data store from the factory with the shared Tsql
 * configurations, and builds a DELETE filtered on the Id column through
 * GetDeleteRiskIndicatorCommand. It then runs the command and treats any affected-row count other
 * than one as a DataStoreException. Other exceptions are logged and rethrown. The synchronous
 * method leaves DataStoreException unlogged, while the asynchronous method logs every exception,
 * including the one it throws itself.
 */
using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.AdoNetCore.Contracts.Services.DML;
using QuareVel.DataAccessLayer.Contracts.RiskIndicatorManagement.Services;
using QuareVel.DataStore.Contracts.Model;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.RiskIndicatorManagement.Model;
using System;
using System.Data;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.DataAccessLayer.Tsql.RiskIndicatorManagement;

/// <summary>
/// Represents the data access service to delete RiskIndicator.
/// </summary>
/// <seealso cref="IDeleteRiskIndicatorDataAccessService" />
internal class RiskIndicatorDeleteDataAccessService
    : IDeleteRiskIndicatorDataAccessService
{
    #region Fields

    /// <summary>
    /// Created in the constructor from the log factory under Constants.LoggerName.
    /// </summary>
    private readonly ILogger _logger;
    /// <summary>
    /// Only the factory is kept; every call starts its own data store from it.
    /// </summary>
    private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;

    #endregion

    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="RiskIndicatorDeleteDataAccessService"/> class.
    /// </summary>
    /// <param name="logFactoryService">The log factory service.</param>
    /// <param name="dataStoreFactoryService">The data store factory service.</param>
    /// <exception cref="ArgumentNullException">
    /// logFactoryService
    /// or
    /// dataStoreFactoryService
    /// </exception>
    public RiskIndicatorDeleteDataAccessService(ILogFactoryService logFactoryService,
         IProvideDataStoreFactoryService dataStoreFactoryService)
    {
        // The log factory is not stored; it is only used once to create the logger, so it is
        // checked here first.
        if (logFactoryService is null)
        {
            throw new ArgumentNullException(nameof(logFactoryService));
        }

        _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
        // The logger is created only after both arguments have passed their null checks.
        _logger = logFactoryService.Create(Constants.LoggerName);
    }

    #endregion
    #region IDeleteRiskIndicatorDataAccessService Members

    /// <summary>
    /// Deletes the RiskIndicator.
    /// </summary>
    /// <param name="riskIndicatorId">The RiskIndicator id.</param>
    /// <exception cref="System.ArgumentOutOfRangeException">riskIndicatorId</exception>
    /// <exception cref="DataStoreException">
    /// RiskIndicator could not be deleted.
    /// </exception>
    public void DeleteRiskIndicator(Guid riskIndicatorId)
    {
        // An empty Guid is rejected before a data store is started, so no command is built or run
        // for it.
        if (riskIndicatorId == Guid.Empty)
        {
            throw new ArgumentOutOfRangeException(nameof(riskIndicatorId));
        }

        // This call sits outside the try block, so a failure while starting the data store
        // propagates without this method's log entry.
        var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(
                DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

        try
        {
            var deleteCommand = GetDeleteRiskIndicatorCommand(databaseStoreService, riskIndicatorId);
            var affectedRecords = databaseStoreService.GetDbCommandExecutionService().ExecuteNonQuery(deleteCommand);

            // Zero rows (no matching Id) and more than one row both end here, for example
            // affectedRecords = 0 throws. The catch filter below lets this exception pass
            // unlogged.
            if (affectedRecords != 1)
            {
                throw new DataStoreException("RiskIndicator could not be deleted");
            }
        }
        catch (Exception x) when(x.GetType() != typeof(DataStoreException))
        {
            // The bare throw rethrows the original exception with its stack trace intact.
            _logger.Error(x, $"Failure while deleting riskIndicator with ID \"{riskIndicatorId}\".");
            throw;
        }
    }

    /// <summary>
    /// Deletes the RiskIndicator.
    /// </summary>
    /// <param name="riskIndicatorId">The RiskIndicator id.</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns>Task</returns>
    /// <exception cref="System.ArgumentOutOfRangeException">riskIndicatorId</exception>
    /// <exception cref="DataStoreException">
    /// RiskIndicator could not be deleted.
    /// </exception>
    public async Task DeleteRiskIndicatorAsync(Guid riskIndicatorId, CancellationToken cancellationToken)
    {
        if (riskIndicatorId == Guid.Empty)
        {
            throw new ArgumentOutOfRangeException(nameof(riskIndicatorId));
        }

        var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(
                DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

        try
        {
            var deleteCommand = GetDeleteRiskIndicatorCommand(databaseStoreService, riskIndicatorId);

            // The cancellation token is passed only to the command execution; building the command
            // is not cancellable.
            var affectedRecords = await databaseStoreService.GetDbCommandExecutionService().ExecuteNonQueryAsync(deleteCommand, cancellationToken);

            // The rule matches the synchronous method, but the catch below has no filter, so this
            // DataStoreException is also logged.
            if (affectedRecords != 1)
            {
                throw new DataStoreException("RiskIndicator could not be deleted");
            }
        }
        catch (Exception x)
        {
            // Every exception is logged here, including cancellation and the wrong-count
            // DataStoreException thrown above.
            _logger.Error(x, $"Failure while deleting riskIndicator with ID \"{riskIndicatorId}\".");
            throw;
        }
    }
    #endregion

    /// <summary>
    /// Deletes the RiskIndicator.
    /// </summary>
    /// <param name="databaseStoreService">The database store service.</param>
    /// <param name="riskIndicatorId">The RiskIndicator id.</param>
    /// <returns></returns>
    /// <exception cref="System.ArgumentNullException">
    /// databaseStoreService
    /// </exception>
    /// <exception cref="System.ArgumentOutOfRangeException">riskIndicatorId</exception>
    private static IDbCommand GetDeleteRiskIndicatorCommand(IProvideDatabaseDataStoreService databaseStoreService, Guid riskIndicatorId)
    {
        if (databaseStoreService is null)
        {
            throw new ArgumentNullException(nameof(databaseStoreService));
        }

        // The helper repeats the caller's empty-Guid check, so it keeps its own precondition
        // whoever calls it.
        if (riskIndicatorId == Guid.Empty)
        {
            throw new ArgumentOutOfRangeException(nameof(riskIndicatorId));
        }

        var manipulationService = databaseStoreService.GetDataManipulationService<RiskIndicator>();

        // Id is the only filter, with no Modified-date condition as in the change service, so a
        // matching row is deleted whatever its current state.
        var deleteCommand = manipulationService
                .WhereColumnValue(s => s.Id, riskIndicatorId)
                .GetDeleteCommand(databaseStoreService);
        return deleteCommand;
    }
}
