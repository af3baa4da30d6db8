using System;
using QuareVel.DataAccessLayer.Contracts.ResourceManagement.Services;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using System.Collections.Generic;
using System.Data;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.ResourceManagement.Model;

namespace QuareVel.DataAccessLayer.Tsql.ResourceManagement;

/// <summary>
/// This service provides the access to the data layer.
/// It serves to load resource translations.
/// </summary>
internal class ResourceSetListDataAccessLoadService : ILoadResourceSetListDataAccessService
{
    #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ResourceSetListDataAccessLoadService"/> class.
        /// </summary>
        /// <param name="logFactoryService">The logger factory service instance.</param>
        /// <param name="dataStoreFactoryService">The data store factory service instance to retrieve database related services.</param>
        /// <exception cref="System.ArgumentNullException">
        /// To initialize a new instance, you must provide a log factory service instance. - logFactoryService
        /// or
        /// To initialize a new instance, you must provide a data store factory service instance. - dataStoreFactoryService
        /// </exception>
        public ResourceSetListDataAccessLoadService(ILogFactoryService logFactoryService, IProvideDataStoreFactoryService dataStoreFactoryService)
        {
            if (logFactoryService is null)
            {
                throw new ArgumentNullException(nameof(logFactoryService));
            }

            _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
            _logger = logFactoryService.Create(Constants.LoggerName);
        }

    #endregion

    #region Methods
    
        /// <summary>
        /// A null name is passed straight to the WHERE clause; what that selects depends on how
        /// WhereColumnValue treats null.
        /// </summary>
        public IEnumerable<ResourceTranslation> LoadResources(string? resourceName)
        {
            var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

            try
            {
                var query = GetLoadResourcesCommand(databaseStoreService, resourceName);
                // The result is returned as produced by the provider; any error from the query is
                // logged and rethrown unchanged.
                var resources = databaseStoreService.GetEntitiesProviderService<ResourceTranslation>().Get(query);

                return resources;
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Failure while loading all resources.");
                throw;
            }
        }

        /// <summary>
        /// Same query as LoadResources; cancellation is logged as a failure before being rethrown.
        /// </summary>
        public async Task<IEnumerable<ResourceTranslation>> LoadResourcesAsync(string? resourceName, CancellationToken cancellationToken)
        {
            var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

            try
            {
                var query = GetLoadResourcesCommand(databaseStoreService, resourceName);
                var resources = await databaseStoreService.GetEntitiesProviderService<ResourceTranslation>().GetAsync(query, cancellationToken);

                return resources;
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Failure while loading all resources async.");
                throw;
            }
        }
    
        /// <summary>
        /// Returns a command to load all resources based on a resource name.
        /// </summary>
        /// <param name="databaseStoreService">The database store service instance.</param>
        /// <param name="resourceName">The name of the resource.</param>
        /// <returns>Returns a data base command.</returns>
        /// <exception cref="ArgumentNullException">The parameter must not be null. - <paramref name="databaseStoreService"/></exception>
        private IDbCommand GetLoadResourcesCommand(IProvideDatabaseDataStoreService databaseStoreService, string? resourceName)
        {
            if (databaseStoreService is null)
            {
                throw new ArgumentNullException(nameof(databaseStoreService));
            }

            var queryComponents = databaseStoreService.GetDataManipulationService<ResourceTranslation>();
            var command = queryComponents.UseAllColumns()
                                         .WhereColumnValue(d => d.ResourceName, resourceName)
                                         .GetSelectCommand(databaseStoreService);

            return command;
        }
    #endregion
    
    #region Fields
    
        private readonly ILogger _logger;
        private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
    #endregion
}
