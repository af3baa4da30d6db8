/*
 * Deletes resource translation rows from the database, either every row sharing a resource name or
 * only the row for one culture. Each public method, sync or async, gets a started database store
 * from the factory and builds a delete command through the shared static GetDeleteResourceCommand.
 * It then executes the command and treats zero affected rows as a failure. The culture filter is
 * added only for a non-blank culture, so a null culture turns the culture variants into a
 * name-wide delete. Other exceptions are logged with the resource name and rethrown unchanged.
 */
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
/// It serves to delete resource translations.
/// </summary>
internal class ResourceSetDeleteDataAccessService : IDeleteResourceSetDataAccessService
{    
    #region Constructor
     
         /// <summary>
         /// Initializes a new instance of the <see cref="ResourceSetDeleteDataAccessService"/> class.
         /// </summary>
         /// <param name="logFactoryService">The logger factory service instance.</param>
         /// <param name="dataStoreFactoryService">The data store factory service instance to retrieve database related services.</param>
         /// <exception cref="System.ArgumentNullException">
         /// To initialize a new instance, you must provide a log factory service instance. - logFactoryService
         /// or
         /// To initialize a new instance, you must provide a data store factory service instance. - dataStoreFactoryService
         /// </exception>
         public ResourceSetDeleteDataAccessService(ILogFactoryService logFactoryService, IProvideDataStoreFactoryService dataStoreFactoryService)
         {
             // The log factory is checked before the store factory, so when both are null the
             // exception names logFactoryService.
             if (logFactoryService is null)
             {
                 throw new ArgumentNullException(nameof(logFactoryService));
             }
    
             _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
             // The logger is created once under Constants.LoggerName and kept for the lifetime of
             // the service.
             _logger = logFactoryService.Create(Constants.LoggerName);
         }
    
     #endregion

    #region Methods
    public void DeleteResource(string resourceName)
    {
        // Only the empty string is rejected here. A null or whitespace name gets past this check
        // and is turned away by GetDeleteResourceCommand inside the try block, where the
        // ArgumentOutOfRangeException is logged and then rethrown.
        if (resourceName == string.Empty)
        {
            throw new ArgumentOutOfRangeException(nameof(resourceName));
        }

        // The store is obtained outside the try block, so a failure to start it is not logged by
        // this method.
        var databaseStore = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

        try
        {
            // Passing null as the culture leaves out the culture filter, so every culture of this
            // resource is deleted in one statement.
            var command = GetDeleteResourceCommand(databaseStore, resourceName, null);
            var affectedRows = databaseStore.GetDbCommandExecutionService().ExecuteNonQuery(command);

            // Any positive count counts as success: a resource with three cultures yields 3 and
            // passes, while 0 means no row matched the name.
            if (affectedRows == 0)
            {
                throw new DataStoreException("Resource could not be deleted");
            }
        }
        catch (Exception ex) when (ex.GetType() != typeof(DataStoreException))
        {
            _logger.Error(ex, $"Failure while deleting resource with ID \"{resourceName}\".");
            throw;
        }
    }

    public async Task DeleteResourceAsync(string resourceName, CancellationToken cancellationToken)
    {
        if (resourceName == string.Empty)
        {
            throw new ArgumentOutOfRangeException(nameof(resourceName));
        }
        var databaseStore = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

        try
        {
            var command = GetDeleteResourceCommand(databaseStore, resourceName, null);
            var affectedRows = await databaseStore.GetDbCommandExecutionService().ExecuteNonQueryAsync(command, cancellationToken);

            if (affectedRows == 0)
            {
                throw new DataStoreException("Resource could not be deleted async");
            }
        }
        catch (Exception ex)
        {
            // This catch has no filter, so the zero-row DataStoreException is logged here as well
            // before it is rethrown.
            _logger.Error(ex, $"Failure while deleting resource with ID \"{resourceName}\" async.");
            throw;
        }
    }

    public void DeleteResourceByCulture(string resourceName, string culture)
    {
        if (resourceName == string.Empty)
        {
            throw new ArgumentOutOfRangeException(nameof(resourceName));
        }

        var databaseStore = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

        try
        {
            // A non-blank culture narrows the delete to that one culture. A null, empty or
            // whitespace culture falls back to deleting all cultures of the resource.
            var command = GetDeleteResourceCommand(databaseStore, resourceName, culture);
            var affectedRows = databaseStore.GetDbCommandExecutionService().ExecuteNonQuery(command);

            // Zero rows here also covers a resource that exists but has no translation in the
            // given culture.
            if (affectedRows == 0)
            {
                throw new DataStoreException("Resource could not be deleted");
            }
        }
        catch (Exception ex) when (ex.GetType() != typeof(DataStoreException))
        {
            _logger.Error(ex, $"Failure while deleting resource with ID \"{resourceName}\".");
            throw;
        }
    }
    
    public async Task DeleteResourceByCultureAsync(string resourceName, string culture, CancellationToken cancellationToken)
    {
        if (resourceName == string.Empty)
        {
            throw new ArgumentOutOfRangeException(nameof(resourceName));
        }
        var databaseStore = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

        try
        {
            var command = GetDeleteResourceCommand(databaseStore, resourceName, culture);
            var affectedRows = await databaseStore.GetDbCommandExecutionService().ExecuteNonQueryAsync(command, cancellationToken);

            if (affectedRows == 0)
            {
                throw new DataStoreException("Resource could not be deleted");
            }
        }
        catch (Exception ex) when (ex.GetType() != typeof(DataStoreException))
        {
            _logger.Error(ex, $"Failure while deleting resource with ID \"{resourceName}\" and culture \"{culture}\" async.");
            throw;
        }
    }
    
        /// <summary>
        /// Returns a command to delete an resource.
        /// </summary>
        /// <param name="databaseStoreService">The database store service instance.</param>
        /// <param name="resourceName">Name of the resource.</param>
        /// <param name="cultureName">The culture.</param>
        /// <returns>
        /// Returns a data base command.
        /// </returns>
        /// <exception cref="ArgumentNullException">The parameter must not be null. - <paramref name="databaseStoreService"/></exception>
        /// <exception cref="ArgumentOutOfRangeException">
        /// The parameter must not be empty or whitespace! - <paramref name="resourceName"/>
        /// </exception>
        private static IDbCommand GetDeleteResourceCommand(IProvideDatabaseDataStoreService databaseStoreService, string resourceName, string? cultureName)
        {
            // The method is static and stateless, so all four public methods share it. It checks
            // the name more strictly than its callers, rejecting null and whitespace as well as
            // empty.
            if (databaseStoreService is null)
            {
                throw new ArgumentNullException(nameof(databaseStoreService));
            }

            if (string.IsNullOrWhiteSpace(resourceName))
            {
                throw new ArgumentOutOfRangeException(nameof(resourceName));
            }

            // The filter object is reassigned below, so a culture condition is chained onto the
            // name condition and both go into the where clause of one delete.
            var queryComponents = databaseStoreService.GetDataManipulationService<ResourceTranslation>()
                .WhereColumnValue(s => s.ResourceName, resourceName);

            if (!string.IsNullOrWhiteSpace(cultureName))
            {
                queryComponents = queryComponents.WhereColumnValue(rs => rs.Culture, cultureName);
            }

            // No columns are chosen here, since the delete needs only the where conditions.
            var command = queryComponents.GetDeleteCommand(databaseStoreService);

            return command;
        }

    #endregion
    
    #region Fields
    
        /// <summary>
        /// Both fields are set once in the constructor, and the service keeps no per-call state
        /// between its methods.
        /// </summary>
        private readonly ILogger _logger;
        private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
    #endregion
}
