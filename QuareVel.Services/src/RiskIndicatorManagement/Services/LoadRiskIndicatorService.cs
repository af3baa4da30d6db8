/*
 * Loads the risk indicator list, active only or all, and attaches to each indicator its name and
 * description translations, keyed by culture. Both the synchronous and the asynchronous path
 * follow the same steps. A data store service is fetched from the factory for each call and Start
 * is called on it. Indicators are read through the data access service, and each one is wrapped in
 * a DtoRiskIndicatorTranslations. Translations are filled in from the resource set service. Commit
 * is called on success; on any exception the code calls Rollback, logs the error and rethrows.
 */
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.ResourceManagement.Contracts.Services;
using QuareVel.ResourceManagement.Model;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.RiskIndicatorManagement.Services
{
    using DataAccessLayer.Contracts.RiskIndicatorManagement.Services;
    using Dto.RiskIndicatorManagement;
    using Logger.Contracts;
    using RiskIndicatorManagement.Contracts.Services;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Load risk indicator data service class definition.
    /// </summary>
    internal class LoadRiskIndicatorService : ILoadRiskIndicatorListService
    {
        #region Private Fields

        /// <summary>
        /// Logger created once in the constructor from the factory, using Constants.LoggerName; it
        /// is used only in the catch blocks.
        /// </summary>
        private readonly ILogger _logger;
        /// <summary>
        /// Factory asked on every Load/LoadAsync call for the data store service whose Start,
        /// Commit and Rollback bracket the work.
        /// </summary>
        private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
        /// <summary>
        /// Source of the raw risk indicator records, filtered by the active-only flag.
        /// </summary>
        private readonly ILoadRiskIndicatorListDataAccessService _loadRiskIndicatorDataAccessService;
        /// <summary>
        /// Source of the per-culture resource texts that become the name and description
        /// dictionaries.
        /// </summary>
        private readonly ILoadResourceSetListService _loadResourceSetService;

        #endregion Private Fields

        #region Public Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="LoadRiskIndicatorService"/> class.
        /// </summary>
        /// <param name="logFactoryService">The log factory service.</param>
        /// <param name="dataStoreFactoryService">The data store factory service.</param>
        /// <param name="loadRiskIndicatorDataAccessService">The loadRiskIndicator data access service.</param>
        /// <param name="loadResourceSetService">The load resource set service.</param>
        /// <exception cref="ArgumentNullException">
        /// logFactoryService
        /// or
        /// dataStoreFactoryService
        /// or
        /// loadRiskIndicatorDataAccessService
        /// or
        /// loadResourceSetService.
        /// </exception>
        public LoadRiskIndicatorService(
            ILogFactoryService logFactoryService,
            IProvideDataStoreFactoryService dataStoreFactoryService,
            ILoadRiskIndicatorListDataAccessService loadRiskIndicatorDataAccessService,
            ILoadResourceSetListService loadResourceSetService)
        {
            // The log factory is checked but not stored; it is only needed to create _logger at
            // the end of the constructor.
            if (logFactoryService == null) throw new ArgumentNullException(nameof(logFactoryService));
            _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
            _loadRiskIndicatorDataAccessService = loadRiskIndicatorDataAccessService
                ?? throw new ArgumentNullException(nameof(loadRiskIndicatorDataAccessService));
            _loadResourceSetService = loadResourceSetService
                ?? throw new ArgumentNullException(nameof(loadResourceSetService));

            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        #endregion Public Constructors

        #region ILoadRiskIndicatorListService Members

        /// <summary>
        /// Loads the supported risk indicator list.
        /// </summary>
        /// <param name="loadActiveRisksOnly">Indicates if only active risk indicators shall be loaded or all.</param>
        /// <returns>
        /// List of risk indicator as <see cref="DtoRiskIndicatorTranslations" /> list.
        /// </returns>
        public IEnumerable<DtoRiskIndicatorTranslations> Load(bool loadActiveRisksOnly)
        {
            // Fetched before the try block, so a failure in Get is neither rolled back nor logged
            // here; it reaches the caller directly.
            var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);
            try
            {
                // Start sits inside the try block, so an exception thrown by Start still leads to
                // Rollback and logging.
                databaseStoreService.Start();
                
                // ToList enumerates the result here, between Start and Commit, instead of leaving
                // deferred enumeration to the caller.
                var riskIndicators = _loadRiskIndicatorDataAccessService.LoadRiskIndicators(loadActiveRisksOnly).ToList();
                // Null records are dropped before wrapping; for example, three records with one
                // null give two DTOs whose translation dictionaries are not set yet.
                var riskIndicatorTranslations = riskIndicators.Where(ri => ri != null)
                    .Select(ri => new DtoRiskIndicatorTranslations()
                    {
                        RiskIndicator = ri,
                    }).ToList();

                foreach (var riske in riskIndicatorTranslations)
                {
                    // A null, empty or whitespace NameLanguageId skips the lookup, and
                    // NameTranslations keeps whatever value the DTO starts with.
                    if (!string.IsNullOrWhiteSpace(riske?.RiskIndicator?.NameLanguageId))
                    {
                        // Resource entries become a Culture-to-ResourceText dictionary; for
                        // example, entries ("en", "A") and ("de", "B") give {en: A, de: B}. A
                        // repeated culture makes ToDictionary throw, which leads to the catch
                        // block.
                        riske.NameTranslations = _loadResourceSetService.Load(riske.RiskIndicator.NameLanguageId)
                            .ToDictionary(rt => rt.Culture, rt => rt.ResourceText);
                    }
                    if (!string.IsNullOrWhiteSpace(riske?.RiskIndicator?.DescriptionLanguageId))
                    {
                        riske.DescriptionTranslations = _loadResourceSetService.Load(riske.RiskIndicator.DescriptionLanguageId)
                            .ToDictionary(rt => rt.Culture, rt => rt.ResourceText);
                    }
                }

                // Commit is called only after every translation lookup, so those lookups fall
                // inside the same Start/Commit span as the indicator load.
                databaseStoreService.Commit();

                return riskIndicatorTranslations;
            }
            catch (Exception ex)
            {
                // Rollback runs first, then the error is logged; the bare throw rethrows the
                // original exception with its stack trace.
                databaseStoreService.Rollback();
                _logger.Error(ex, "Failure while loading complete risk indicator list.");
                throw;
            }
        }

        /// <summary>
        /// Loads the supported risk factor list asynchronous.
        /// </summary>
        /// <param name="loadActiveRisksOnly">Indicates if only active risk indicators shall be loaded or all.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>
        /// List of risk factors as <see cref="DtoRiskIndicatorTranslations" /> wrapped into an task for asynchronous execution.
        /// </returns>
        public async Task<IEnumerable<DtoRiskIndicatorTranslations>> LoadAsync(bool loadActiveRisksOnly, CancellationToken cancellationToken)
        {
            var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);
            try
            {
                databaseStoreService.Start();
                
                // The cancellation token is passed to the data access call and to every resource
                // lookup below.
                var riskIndicators = (await _loadRiskIndicatorDataAccessService.LoadRiskIndicatorsAsync(
                    loadActiveRisksOnly,
                    cancellationToken)).ToList();
                // Unlike Load, null records are not filtered out here: they become DTOs with a
                // null RiskIndicator, and the ?. checks in the loop skip their lookups.
                var riskIndicatorTranslations = riskIndicators
                    .Select(ri => new DtoRiskIndicatorTranslations()
                    {
                        RiskIndicator = ri,
                    }).ToList();

                foreach (var riskIndicatorTranslation in riskIndicatorTranslations)
                {
                    if (!string.IsNullOrWhiteSpace(riskIndicatorTranslation?.RiskIndicator?.NameLanguageId))
                    {
                        // Null resource entries are removed before ToDictionary; duplicate
                        // cultures still throw.
                        riskIndicatorTranslation.NameTranslations = (await _loadResourceSetService
                                .LoadAsync(riskIndicatorTranslation.RiskIndicator.NameLanguageId, cancellationToken))
                            .Where(rt => rt != null)
                            .ToDictionary(rt => rt.Culture, rt => rt.ResourceText);
                    }
                    if (!string.IsNullOrWhiteSpace(riskIndicatorTranslation?.RiskIndicator?.DescriptionLanguageId))
                    {
                        riskIndicatorTranslation.DescriptionTranslations = (await _loadResourceSetService
                                .LoadAsync(riskIndicatorTranslation.RiskIndicator.DescriptionLanguageId, cancellationToken))
                            .Where(rt => rt != null)
                            .ToDictionary(rt => rt.Culture, rt => rt.ResourceText);
                    }
                }

                // Reached only after all awaited lookups have completed without an exception.
                databaseStoreService.Commit();

                return riskIndicatorTranslations;
            }
            catch (Exception ex)
            {
                // Cancellation surfaces as an exception too, so a cancelled load is also rolled
                // back and logged as a failure before it is rethrown.
                databaseStoreService.Rollback();
                _logger.Error(ex, "Failure while loading complete risk indicator list async.");
                throw;
            }
        }

        #endregion ILoadRiskIndicatorListService Members
    }
}
