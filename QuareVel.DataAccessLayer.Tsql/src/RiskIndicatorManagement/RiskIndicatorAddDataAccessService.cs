/*
 * Inserts a new RiskIndicator record into the data store registered under DataStoreConfigurations,
 * in a synchronous and an asynchronous form that do the same work. Before the insert, Created
 * keeps any value the caller set and is filled with the current time only when it equals
 * DateTime.MinValue, while Modified is always overwritten with the current time. Both stamps are
 * written onto the caller's object, so they stay changed even if the insert then fails.
 * GetDbCommand turns the stamped object into an insert command, and any failure during stamping or
 * execution is logged and rethrown unchanged.
 */
using System;
using System.Data;
using System.Threading;
using System.Threading.Tasks;

using QuareVel.AdoNetCore.Contracts.Services.DML;
using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.Calendar.Contracts.Services;
using QuareVel.DataAccessLayer.Contracts.RiskIndicatorManagement.Services;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.RiskIndicatorManagement.Model;

namespace QuareVel.DataAccessLayer.Tsql.RiskIndicatorManagement
{
/// <summary>
/// Provides methods to add <see cref="RiskIndicator"/> records.
/// </summary>
internal class RiskIndicatorAddDataAccessService
    : IAddRiskIndicatorDataAccessService
{
    // --- Private fields ------------------------------------
    private readonly ILogger _logger;
    private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
    /// <summary>
    /// Supplies the current time for the Created and Modified stamps.
    /// </summary>
    private readonly IProvideDateTimeInformation _dateTimeInformationService;
    // -------------------------------------------------------

    /// <summary>
    /// Initializes a new instance of <see cref="RiskIndicatorAddDataAccessService"/>.
    /// </summary>
    public RiskIndicatorAddDataAccessService(
        ILogFactoryService logFactoryService,
        IProvideDataStoreFactoryService dataStoreFactoryService,
        IProvideDateTimeInformation dateTimeInformationService)
    {
        if (logFactoryService == null)
        {
            throw new ArgumentNullException(nameof(logFactoryService));
        }

        _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
        _dateTimeInformationService = dateTimeInformationService ?? throw new ArgumentNullException(nameof(dateTimeInformationService));
        _logger = logFactoryService.Create(Constants.LoggerName);
    }

    /// <summary>
    /// Stores new <see cref="RiskIndicator"/>.
    /// </summary>
    /// <param name="riskIndicator">A new <see cref="RiskIndicator"/> instance.</param>
    public void AddRiskIndicator(RiskIndicator riskIndicator)
    {
        if (riskIndicator == null)
        {
            throw new ArgumentNullException(nameof(riskIndicator));
        }

        // The store is started outside the try block, so a failure to obtain it is not logged by
        // this method.
        var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(
            DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

        try
        {
            // For a record without a Created value, Created and Modified come from two separate
            // reads of Now and may differ slightly. A record that already has Created keeps it, so
            // only Modified moves.
            riskIndicator.Created = riskIndicator.Created != DateTime.MinValue ? riskIndicator.Created : _dateTimeInformationService.Now;
            riskIndicator.Modified = _dateTimeInformationService.Now;

            var command = GetDbCommand(databaseStoreService, riskIndicator);
            databaseStoreService.GetDbCommandExecutionService().ExecuteNonQuery(command);
        }
        catch (Exception exception)
        {
            _logger.Error(exception, "Failure while storing new riskIndicator.");
            throw;
        }
    }

    /// <summary>
    /// Stores new <see cref="RiskIndicator"/>.
    /// </summary>
    /// <param name="riskIndicator">A new <see cref="RiskIndicator"/> instance.</param>
    /// <param name="cancellationToken">A <see cref="CancellationToken"/>.</param>
    public async Task AddRiskIndicatorAsync(RiskIndicator riskIndicator, CancellationToken cancellationToken)
    {
        if (riskIndicator == null)
        {
            throw new ArgumentNullException(nameof(riskIndicator));
        }

        var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(
            DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

        try
        {
            riskIndicator.Created = riskIndicator.Created != DateTime.MinValue ? riskIndicator.Created : _dateTimeInformationService.Now;
            riskIndicator.Modified = _dateTimeInformationService.Now;

            var command = GetDbCommand(databaseStoreService, riskIndicator);
            // Only command execution receives the token; the stamps are already set on the object
            // before it can be observed.
            await databaseStoreService.GetDbCommandExecutionService().ExecuteNonQueryAsync(command, cancellationToken);
        }
        catch (Exception exception)
        {
            _logger.Error(exception, "Failure while storing new riskIndicator.");
            throw;
        }
    }

    /// <summary>
    /// Asks the data manipulation service for RiskIndicator to build the insert with all columns
    /// selected, passing both the store and the record. Null for either argument throws
    /// ArgumentNullException before any command is built.
    /// </summary>
    private static IDbCommand GetDbCommand(IProvideDatabaseDataStoreService databaseStoreService, RiskIndicator riskIndicator)
    {
        if (databaseStoreService == null)
        {
            throw new ArgumentNullException(nameof(databaseStoreService));
        }

        if (riskIndicator == null)
        {
            throw new ArgumentNullException(nameof(riskIndicator));
        }

        // Command text.
        var commandTextService = databaseStoreService.GetDataManipulationService<RiskIndicator>();
        var insertCommand = commandTextService
            .UseAllColumns()
            .GetInsertCommand(databaseStoreService, riskIndicator);

        return insertCommand;
    }
}
}
