/*
 * Reads the site list through the data access layer inside one data store session, in a
 * synchronous and an asynchronous form that follow the same steps. Each call gets a data store
 * service from the factory and starts it. It asks the site list data access service for the sites,
 * commits and returns them. On any exception it rolls back, logs and rethrows, so callers see the
 * original exception rather than a status tuple.
 */
using QuareVel.DataAccessLayer.Contracts.SiteManagement.Services;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.SiteManagement.Contracts.Services;
using QuareVel.SiteManagement.Model;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.SiteManagement.Services
{
    internal class LoadSitesService : ILoadSiteListService
    {
        #region Fields

        private readonly ILogger _logger;
        private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
        private readonly ILoadSiteListDataAccessService _loadSiteListDataAccessService;

        #endregion Fields

        #region Construction

        public LoadSitesService(
            ILogFactoryService logFactoryService,
            IProvideDataStoreFactoryService dataStoreFactoryService,
            ILoadSiteListDataAccessService loadSiteListDataAccessService)
        {
            // The log factory is checked on its own because it is used only here to build the
            // logger and is not stored.
            if (logFactoryService == null)
            {
                throw new ArgumentNullException(nameof(logFactoryService));
            }

            _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
            _loadSiteListDataAccessService = loadSiteListDataAccessService ?? throw new ArgumentNullException(nameof(loadSiteListDataAccessService));

            // Set up the logger from the log factory
            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        #endregion Construction

        #region Methods

        /// <summary>
        /// loadActiveSitesOnly is passed straight to the data access service, and no filtering
        /// happens in this class.
        /// </summary>
        public IEnumerable<Site> Load(bool loadActiveSitesOnly)
        {
            var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);

            try
            {
                // Start transaction operation
                databaseStoreService.Start();

                var result = _loadSiteListDataAccessService.LoadSites(loadActiveSitesOnly);

                // Finish transaction operation
                databaseStoreService.Commit();

                // The sequence is returned after Commit, so if it is evaluated lazily, enumerating
                // it runs after the session has been committed.
                return result;
            }
            catch (Exception exception)
            {
                // Rollback comes before logging, so the session is ended even if the logger
                // throws.
                databaseStoreService.Rollback();
                _logger.Error(exception, "Failure while loading complete site list.");
                // A bare throw keeps the original stack trace for the caller.
                throw;
            }
        }

        public async Task<IEnumerable<Site>> LoadAsync(bool loadActiveSitesOnly, CancellationToken cancellationToken)
        {
            var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);

            try
            {
                // Start transaction operation
                databaseStoreService.Start();

                // The cancellation token reaches only the data access call; Start, Commit and
                // Rollback stay synchronous.
                var result = await _loadSiteListDataAccessService.LoadSitesAsync(loadActiveSitesOnly, cancellationToken);

                // Finish transaction operation
                databaseStoreService.Commit();

                return result;
            }
            catch (Exception exception)
            {
                databaseStoreService.Rollback();
                _logger.Error(exception, "Failure while loading complete site list async.");
                throw;
            }
        }

        #endregion Methods
    }
}
