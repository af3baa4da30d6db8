/*
 * Reads one configuration entry from the configurations data store and turns it into an instance
 * of T. Each call gets a store from the factory, starts it, loads the matching rows, commits, then
 * decodes the single row's Value from Base64 into UTF-8 text for the deserialization provider.
 * Missing, blank or null results become new T(), so every normal return is non-null. Duplicate
 * rows and decoding failures are logged and rethrown. Load and LoadAsync follow the same steps.
 */
using System.Text;
using QuareVel.SystemConfigurationManagement.Contracts.Services;

namespace QuareVel.SystemConfigurationManagement.Services;

/// <summary>
/// The new() constraint lets every empty case return a freshly constructed default.
/// </summary>
internal class LoadDatabaseSystemConfigurationService<T> : ILoadSystemConfigurationService<T> where T : class, new()
{
    #region Dependencies

    private readonly Logger.Contracts.Services.ILogger _logger;

    private readonly DataStore.Contracts.Services.IProvideDataStoreFactoryService _dataStoreFactoryService;

    private readonly DataAccessLayer.Contracts.SystemConfigurationManagement.Services.ILoadSystemConfigurationDataAccessService _loadSystemConfigurationDataAccessService;
    private readonly Serialization.Contracts.Services.IEntityDeserializationProviderService<string> _entityDeserializationProviderService;
    #endregion
    
    
    #region Constructors

    public LoadDatabaseSystemConfigurationService(
        Logger.Contracts.Services.ILogFactoryService logFactoryService,
        DataStore.Contracts.Services.IProvideDataStoreFactoryService dataStoreFactoryService,
        DataAccessLayer.Contracts.SystemConfigurationManagement.Services.ILoadSystemConfigurationDataAccessService loadSystemConfigurationDataAccessService,
        Serialization.Contracts.Services.IEntityDeserializationProviderService<string> entityDeserializationProviderService)
    {
        // The log factory is used only to create the logger and is not kept, so it gets its own
        // null check instead of the ?? throw pattern.
        if (logFactoryService == null)
            throw new ArgumentNullException(nameof(logFactoryService));

        _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
        _loadSystemConfigurationDataAccessService = loadSystemConfigurationDataAccessService ?? throw new ArgumentNullException(nameof(loadSystemConfigurationDataAccessService));
        _entityDeserializationProviderService = entityDeserializationProviderService ?? throw new ArgumentNullException(nameof(entityDeserializationProviderService));

        _logger = logFactoryService.Create(Constants.LoggerName);
    }
    
    #endregion
    
    
    #region ILoadSystemConfigurationService

    public T Load(Guid componentId, string key)
    {
        // A store is fetched on every call for the configurations data store registration. Start,
        // Commit and Rollback on it bracket only the read.
        var databaseStoreService = _dataStoreFactoryService.Get<DataStore.Contracts.Services.IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);
        try
        {
            IEnumerable<Model.SystemConfiguration>? systemConfigurations;
            try
            {
                databaseStoreService.Start();
                var result = _loadSystemConfigurationDataAccessService.LoadSystemConfigurations(componentId, key);
                // ToList materializes the rows while the store is still started, so no deferred
                // enumeration runs after Commit.
                systemConfigurations = result?.ToList();
                databaseStoreService.Commit();
            }
            catch
            {
                // Any failure during the read rolls the store back and is rethrown, to be logged
                // by the outer catch.
                databaseStoreService.Rollback();
                throw;
            }
            
            // More than one row for the same component id and key is an error. For example, two
            // rows give a Count() of 2 and an ApplicationException, which the outer catch logs and
            // rethrows.
            if (systemConfigurations.Count() > 1)
                throw new ApplicationException($"Multiple system configurations with ComponentId \"{componentId}\" and Key \"{key}\" found.");

            if (systemConfigurations.Any() == false)
                return new T();

            var serializedObject = systemConfigurations.First().Value;
            if (string.IsNullOrWhiteSpace(serializedObject))
                return new T();

            // The stored Value is Base64 of UTF-8 text. For example, "e30=" decodes to the bytes
            // of "{}", which then goes to the deserializer. Invalid Base64 throws a
            // FormatException, which is logged and rethrown.
            var json = Convert.FromBase64String(serializedObject);
            var serialization = Encoding.UTF8.GetString(json);
            
            if (string.IsNullOrWhiteSpace(serialization))
                return new T();

            var configuration = _entityDeserializationProviderService.Deserialize<T>(serialization);
            return configuration ?? new T();
        }
        catch (Exception exception)
        {
            // Every failure, including the duplicate-row exception, is logged with the component
            // id and key and then rethrown unchanged.
            _logger.Error(exception, $"Failure while loading SystemConfiguration ComponentId {componentId} and Key {key}.");
            throw;
        }
    }

    public async Task<T> LoadAsync(Guid componentId, string key, CancellationToken cancellationToken)
    {
        var databaseStoreService = _dataStoreFactoryService.Get<DataStore.Contracts.Services.IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);
        try
        {
            IEnumerable<Model.SystemConfiguration>? systemConfigurations;
            try
            {
                databaseStoreService.Start();
                // Same steps as Load, except that the data access call is awaited and receives the
                // cancellation token; the store calls stay synchronous.
                var result = await _loadSystemConfigurationDataAccessService.LoadSystemConfigurationsAsync(componentId, key, cancellationToken);
                systemConfigurations = result?.ToList();
                databaseStoreService.Commit();
            }
            catch
            {
                databaseStoreService.Rollback();
                throw;
            }
            
            if (systemConfigurations.Count() > 1)
                throw new ApplicationException($"Multiple system configurations with ComponentId \"{componentId}\" and Key \"{key}\" found async.");

            if (systemConfigurations.Any() == false)
                return new T();

            var serializedObject = systemConfigurations.First().Value;
            if (string.IsNullOrWhiteSpace(serializedObject))
                return new T();

            var json = Convert.FromBase64String(serializedObject);
            var serialization = Encoding.UTF8.GetString(json);
            
            if (string.IsNullOrWhiteSpace(serialization))
                return new T();

            var configuration = _entityDeserializationProviderService.Deserialize<T>(serialization);
            return configuration ?? new T();
        }
        catch (Exception exception)
        {
            _logger.Error(exception, $"Failure while loading SystemConfiguration ComponentId {componentId} and Key {key} async.");
            throw;
        }
    }
    
    #endregion
}
