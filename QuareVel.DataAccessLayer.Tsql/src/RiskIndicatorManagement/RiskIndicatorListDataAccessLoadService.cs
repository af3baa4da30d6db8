using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.AdoNetCore.Contracts.Services.DML;
using QuareVel.DataAccessLayer.Contracts.RiskIndicatorManagement.Services;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.RiskIndicatorManagement.Model;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.DataAccessLayer.Tsql.RiskIndicatorManagement;

/// <summary>
/// Represents the data access service to load RiskIndicators.
/// </summary>
/// <seealso cref="ILoadRiskIndicatorListDataAccessService" />
internal class RiskIndicatorListDataAccessLoadService
    : ILoadRiskIndicatorListDataAccessService
{
    #region Fields

    private readonly ILogger _logger;
    private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;

    #endregion

    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="RiskIndicatorListDataAccessLoadService"/> class.
    /// </summary>
    /// <param name="logFactoryService">The log factory service.</param>
    /// <param name="dataStoreFactoryService">The data store factory service.</param>
    /// <exception cref="ArgumentNullException">
    /// logFactoryService
    /// or
    /// dataStoreFactoryService
    /// </exception>
    public RiskIndicatorListDataAccessLoadService(ILogFactoryService logFactoryService,
         IProvideDataStoreFactoryService dataStoreFactoryService)
    {
        if (logFactoryService is null)
        {
            throw new ArgumentNullException(nameof(logFactoryService));
        }

        _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
        _logger = logFactoryService.Create(Constants.LoggerName);
    }
    #endregion

    #region ILoadRiskIndicatorListDataAccessService Members

   /// <summary>
   /// Loads the RiskIndicators.
   /// </summary>
   /// <param name="loadActiveRisksOnly">Defines wether active risks shall be loaded only or not.</param>
   /// <returns>
   /// Enumerable of RiskIndicator
   /// </returns>
   /// <exception cref="ArgumentNullException">databaseStoreService</exception>
    public IEnumerable<RiskIndicator> LoadRiskIndicators(bool loadActiveRisksOnly)
    {
        // No argument check is needed here; a false flag loads every indicator, active or not.
        var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(
                DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

        try
        {
            var loadRiskIndicatorsCommand = GetLoadRiskIndicatorsCommand(databaseStoreService, loadActiveRisksOnly);
            var entityService = databaseStoreService.GetEntitiesProviderService<RiskIndicator>();
            // The sequence is returned as the entity service produced it. Any failure while it is
            // enumerated later happens outside this try block and is not logged here.
            var result = entityService.Get(loadRiskIndicatorsCommand);
            return result;
        }
        catch (Exception x)
        {
            _logger.Error(x, $"Failure while loading all risk indicators.");
            throw;
        }
    }

   /// <summary>
   /// Loads the RiskIndicators.
   /// </summary>
   /// <param name="loadActiveRisksOnly">Defines wether active risks shall be loaded only or not.</param>
   /// <param name="cancellationToken">The cancellation token.</param>
   /// <returns>
   /// Enumerable of RiskIndicator
   /// </returns>
   /// <exception cref="ArgumentNullException">databaseStoreService</exception>
   public async Task<IEnumerable<RiskIndicator>> LoadRiskIndicatorsAsync(bool loadActiveRisksOnly, CancellationToken cancellationToken)
    {
        var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(
                DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

        try
        {
            var loadRiskIndicatorsCommand = GetLoadRiskIndicatorsCommand(databaseStoreService, loadActiveRisksOnly);
            var entityService = databaseStoreService.GetEntitiesProviderService<RiskIndicator>();
            var result = await entityService.GetAsync(loadRiskIndicatorsCommand, cancellationToken);
            return result;
        }
        catch (Exception x)
        {
            _logger.Error(x, "Failure while loading all risk indicators async.");
            throw;
        }
    }

    /// <summary>
    /// Loads the RiskIndicator.
    /// </summary>
    /// <param name="riskIndicatorId">The RiskIndicator id.</param>
    /// <returns>RiskIndicator</returns>
    /// <exception cref="ArgumentNullException">databaseStoreService</exception>
    public RiskIndicator LoadRiskIndicator(Guid riskIndicatorId)
    {
        var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(
                DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

        try
        {
            var loadRiskIndicatorsCommand = GetLoadRiskIndicatorsCommand(databaseStoreService, false, riskIndicatorId);
            var entityService = databaseStoreService.GetEntitiesProviderService<RiskIndicator>();
            // FirstOrDefault returns null when no row has the id; no exception is thrown for a
            // missing indicator.
            var result = entityService.Get(loadRiskIndicatorsCommand).FirstOrDefault();
            return result;
        }
        catch (Exception x)
        {
            _logger.Error(x, $"Failure while loading risk indicator with ID: {riskIndicatorId}.");
            throw;
        }
    }

    /// <summary>
    /// Loads the RiskIndicator.
    /// </summary>
    /// <param name="riskIndicatorId">The RiskIndicator id.</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns>Task of RiskIndicator</returns>
    /// <exception cref="ArgumentNullException">databaseStoreService</exception>
    public async Task<RiskIndicator> LoadRiskIndicatorAsync(Guid riskIndicatorId, CancellationToken cancellationToken)
    {
        var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(
                DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

        try
        {
            var loadRiskIndicatorsCommand = GetLoadRiskIndicatorsCommand(databaseStoreService, false, riskIndicatorId);
            var entityService = databaseStoreService.GetEntitiesProviderService<RiskIndicator>();
            // The awaited result is wrapped in parentheses so that FirstOrDefault runs on the
            // loaded sequence, not on the Task.
            var result = (await entityService.GetAsync(loadRiskIndicatorsCommand, cancellationToken)).FirstOrDefault();
            return result;
        }
        catch (Exception x)
        {
            _logger.Error(x, $"Failure while loading risk indicator with ID: {riskIndicatorId} async.");
            throw;
        }
    }
    #endregion

    #region Methods

   /// <summary>
   /// Gets the load risk indicators command.
   /// </summary>
   /// <param name="databaseStoreService">The database store service.</param>
   /// <param name="loadActiveRisksOnly">Defines wether active risks shall be loaded only or not.</param>
   /// <param name="riskIndicatorId">The risk indicator identifier.</param>
   /// <returns>Database command</returns>
   /// <exception cref="ArgumentNullException">databaseStoreService</exception>
    private IDbCommand GetLoadRiskIndicatorsCommand(IProvideDatabaseDataStoreService databaseStoreService,
       bool loadActiveRisksOnly,
       Guid? riskIndicatorId = null)
    {
        if (databaseStoreService is null)
        {
            throw new ArgumentNullException(nameof(databaseStoreService));
        }

        var manipulationService = databaseStoreService.GetDataManipulationService<RiskIndicator>();

        manipulationService = manipulationService.UseAllColumns();

        // A null id means no Id filter, so every row comes back. The single-item loaders always
        // pass an id and pass false for the active flag, so a single lookup also returns an
        // inactive indicator.
        if (riskIndicatorId != null)
        {
            manipulationService = manipulationService.WhereColumnValue(ri => ri.Id, riskIndicatorId);
        }

        // The active filter is added after the optional Id filter. Both are separate WHERE
        // conditions, so their order does not change the result.
        if (loadActiveRisksOnly)
        {
            manipulationService = manipulationService.WhereColumnValue(ri => ri.IsActive, true);
        }

        var loadRiskIndicatorsCommand = manipulationService.GetSelectCommand(databaseStoreService);

        return loadRiskIndicatorsCommand;
    }

   #endregion
}
