using System;
using QuareVel.DataAccessLayer.Contracts.ResourceManagement.Services;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using System.Data;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.DataStore.Contracts.Model;
using QuareVel.ResourceManagement.Model;

namespace QuareVel.DataAccessLayer.Tsql.ResourceManagement;

/// <summary>
/// This service provides the access to the data layer.
/// It serves to change resource translations.
/// </summary>
internal class ResourceSetChangeDataAccessService : IChangeResourceSetDataAccessService
{    
    
    #region Constructor
    
        /// <summary>
        /// Initializes a new instance of the <see cref="ResourceSetChangeDataAccessService"/> class.
        /// </summary>
        /// <param name="logFactoryService">The logger factory service instance.</param>
        /// <param name="dataStoreFactoryService">The data store factory service instance to retrieve database related services.</param>
        /// <exception cref="System.ArgumentNullException">
        /// To initialize a new instance, you must provide a log factory service instance. - logFactoryService
        /// or
        /// To initialize a new instance, you must provide a data store factory service instance. - dataStoreFactoryService
        /// </exception>
        public ResourceSetChangeDataAccessService(ILogFactoryService logFactoryService, IProvideDataStoreFactoryService dataStoreFactoryService)
        {
            // The logger is created from this factory, so it is checked before any field is
            // assigned; a null factory fails here rather than inside Create.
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
    /// Updates exactly one translation, matched by resource name and culture; anything other than
    /// one affected row is reported as a failure.
    /// </summary>
    public void ChangeResource(ResourceTranslation resource)
    {
        if (resource is null)
        {
            throw new ArgumentNullException(nameof(resource));
        }

        // The store is obtained before the try block, so a failure to start it is neither logged
        // nor filtered here.
        var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

        try
        {
            var command = GetUpdateResourceCommand(databaseStoreService, resource);
            var rowsAffected = databaseStoreService.GetDbCommandExecutionService().ExecuteNonQuery(command);
            ThrowExceptionIfUpdateFailed(rowsAffected);
        }
        catch (Exception ex) when (ex.GetType() != typeof(DataStoreException) && ex.GetType() != typeof(DataStoreConcurrencyException))
        {
            _logger.Error(ex, "Failure while storing resource.");
            throw;
        }
    }

    /// <summary>
    /// Same rules as ChangeResource; cancellation surfaces as an exception that is logged and
    /// rethrown.
    /// </summary>
    public async Task ChangeResourceAsync(ResourceTranslation resource, CancellationToken cancellationToken)
    {
        if (resource is null)
        {
            throw new ArgumentNullException(nameof(resource));
        }

        var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

        try
        {
            var command = GetUpdateResourceCommand(databaseStoreService, resource);
            var rowsAffected = await databaseStoreService.GetDbCommandExecutionService().ExecuteNonQueryAsync(command, cancellationToken);
            ThrowExceptionIfUpdateFailed(rowsAffected);
        }
        catch (Exception ex) when (ex.GetType() != typeof(DataStoreException) && ex.GetType() != typeof(DataStoreConcurrencyException))
        {
            _logger.Error(ex, "Failure while storing resource async.");
            throw;
        }
    }
    
        /// <summary>
        /// Gets the update resource command.
        /// </summary>
        /// <param name="databaseStoreService">The database store service instance.</param>
        /// <param name="resource">The resource translation instance.</param>
        /// <returns>Returns a data base command.</returns>
        /// <exception cref="ArgumentNullException">
        /// The parameter must not be null - <paramref name="databaseStoreService"/>
        /// or
        /// The parameter must not be null - <paramref name="resource"/>
        /// </exception>
        private static IDbCommand GetUpdateResourceCommand(IProvideDatabaseDataStoreService databaseStoreService,
                                                           ResourceTranslation resource)
        {
            if (databaseStoreService is null)
            {
                throw new ArgumentNullException(nameof(databaseStoreService));
            }

            if (resource is null)
            {
                throw new ArgumentNullException(nameof(resource));
            }

            // ResourceId and ResourceSetName are left out of the SET list, so an update never
            // moves a translation to another id or resource set.
            var dataManipulationService = databaseStoreService.GetDataManipulationService<ResourceTranslation>();

            // Resource set, name plus culture form the match key; if more than one row shares them,
            // all are changed and then reported as over-matched.
            var command = dataManipulationService.UseAllColumns()
                                                 .IgnoreColumn(s => s.ResourceId)
                                                 .IgnoreColumn(s => s.ResourceSetName)
                                                 .WhereColumnValue(u => u.ResourceSetName, resource.ResourceSetName)
                                                 .WhereColumnValue(u => u.ResourceName, resource.ResourceName)
                                                 .WhereColumnValue(u => u.Culture, resource.Culture)
                                                 .GetUpdateCommand(databaseStoreService, resource);
            return command;
        }

        /// <summary>
        /// Checks the affected records.
        /// </summary>
        /// <param name="affectedRecords">The rows affected.</param>
        /// <exception cref="ArgumentOutOfRangeException"></exception>
        /// <exception cref="Exception"></exception>
        private void ThrowExceptionIfUpdateFailed(int affectedRecords)
        {
            // A negative count is treated as an argument error rather than a store error, so it is
            // logged by the caller's filter.
            if (affectedRecords < 0)
            {
                throw new ArgumentOutOfRangeException(nameof(affectedRecords));
            }

            // Zero rows is logged here because DataStoreException is skipped by the caller's
            // filter, which would otherwise leave it unlogged.
            if (affectedRecords == 0)
            {
                var ex = new DataStoreException("The record that shall be updated doesn't exist."); 
                _logger.Error(ex);
                throw ex;
            }

            // By this point the rows are already changed; the exception reports the over-match but
            // does not undo it unless an outer transaction is rolled back.
            if (affectedRecords > 1)
            {
                throw new DataStoreException("Multiple records have been updated instead of one record only!");
            }
        }
    #endregion
    
    #region Fields
    
        private readonly ILogger _logger;
        private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
    #endregion
}
