/*
 * Serves data store connection information from a configuration section that is loaded on the
 * first Load or Save and then kept in memory. Load looks up an entry by data store id. When the id
 * is absent, it clones the section's fallback entry under the requested id and adds the copy to
 * the cached section. Save replaces the entry in the cached section and writes the whole section
 * back through the save service. A flag and a lock guard the one-time load, so concurrent first
 * calls load the section only once.
 */
using QuareVel.Configuration.Contracts.Services;
using QuareVel.DataStore.Contracts.Model;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Logger.Contracts.Services;

namespace QuareVel.DataStore.Services;

internal class DataStoreConnectionInformationProviderService : IProvideDataStoreConnectionInformationService
{
    private readonly ILogger _logger;
    private readonly ILoadConfigurationService<DataStoreConnectionInformationSection> _dataStoreConnectionInformationSectionLoadingService;
    private readonly ISaveConfigurationService<DataStoreConnectionInformationSection> _databaseConnectionInformationSectionSaveService;

    /// <summary>
    /// The lock and the flag below together implement the one-time load in Initialize.
    /// </summary>
    private readonly object _initializationLocker = new();
    /// <summary>
    /// Cached section. It stays null when the loading service returned null, in which case Load
    /// returns null and Save does nothing.
    /// </summary>
    private DataStoreConnectionInformationSection? _dataStoreConfigurations;

    private bool _isInitialized;

    public DataStoreConnectionInformationProviderService(ILogFactoryService logFactoryService, ILoadConfigurationService<DataStoreConnectionInformationSection> dataStoreConnectionInformationSectionLoadingService, ISaveConfigurationService<DataStoreConnectionInformationSection> databaseConnectionInformationSectionSaveService)
    {
        if (logFactoryService == null)
        {
            throw new ArgumentNullException(nameof(logFactoryService));
        }

        _dataStoreConnectionInformationSectionLoadingService = dataStoreConnectionInformationSectionLoadingService ?? throw new ArgumentNullException(nameof(dataStoreConnectionInformationSectionLoadingService));
        _databaseConnectionInformationSectionSaveService = databaseConnectionInformationSectionSaveService ?? throw new ArgumentNullException(nameof(databaseConnectionInformationSectionSaveService));
        _logger = logFactoryService.Create(Model.Constants.LoggerName);
    }
        
    public DataStoreConnectionInformation? Load(Guid dataStoreId)
    {
        Initialize();

        DataStoreConnectionInformation? dataStoreConnectionInformation;
        try
        {
            if (_dataStoreConfigurations == null)
            {
                return null;
            }

            dataStoreConnectionInformation = _dataStoreConfigurations?.DataStoreConnections.FirstOrDefault(x => x.DataStoreId == dataStoreId);
            if (dataStoreConnectionInformation == null)
            {
                // Example: the section holds entries A and B with fallback id A, and C is
                // requested. A copy of A with DataStoreId C is appended, the array grows from two
                // entries to three, and later Loads of C find it directly. The copy is written out
                // only when a later Save writes the section.
                var connectionInformation = _dataStoreConfigurations?.DataStoreConnections.FirstOrDefault(x => x.DataStoreId == _dataStoreConfigurations.FallbackConnectionDataStoreId);
                // When the fallback id matches no entry, null is returned for the requested id.
                if (connectionInformation != null)
                {
                    dataStoreConnectionInformation = new DataStoreConnectionInformation(connectionInformation)
                    {
                        DataStoreId = dataStoreId
                    };

                    var dataStoreConnections = new List<DataStoreConnectionInformation>(_dataStoreConfigurations.DataStoreConnections)
                    {
                        dataStoreConnectionInformation
                    };
                    _dataStoreConfigurations.DataStoreConnections = dataStoreConnections.ToArray();
                }
            }
        }
        catch (Exception e)
        {
            _logger.Error(e, "Failure while storing data store connection string");
            throw;
        }

        return dataStoreConnectionInformation;
    }

    public void Save(DataStoreConnectionInformation dataStoreConnectionInformation)
    {
        if (dataStoreConnectionInformation == null)
        {
            throw new ArgumentNullException(nameof(dataStoreConnectionInformation));
        }

        // An empty id is rejected because entries are stored in the section by their id.
        if (dataStoreConnectionInformation.DataStoreId == Guid.Empty)
        {
            throw new ArgumentOutOfRangeException(nameof(DataStoreConnectionInformation.DataStoreId));
        }

        Initialize();

        try
        {
            if (_dataStoreConfigurations != null)
            {
                // The entry is put into the cached section before writing, so the write contains
                // it and later Loads see it even if the write throws.
                _dataStoreConfigurations[dataStoreConnectionInformation.DataStoreId] = dataStoreConnectionInformation;
                _databaseConnectionInformationSectionSaveService.Save(_dataStoreConfigurations);
            }
        }
        catch (Exception e)
        {
            _logger.Error(e, "Failure while storing data store connection string");
            throw;
        }
    }
        
    /// <summary>
    /// Initializes internal state of the provider service
    /// </summary>
    private void Initialize()
    {
        if (_isInitialized)
        {
            return;
        }

        // Double-checked: the inner test stops a thread that waited on the lock from loading the
        // section a second time.
        lock (_initializationLocker)
        {
            if (_isInitialized)
            {
                return;
            }

            _dataStoreConfigurations = _dataStoreConnectionInformationSectionLoadingService.Load();
            // A null section also lands here, because the null-conditional yields null. The
            // warning is logged and initialization still completes, so the load is not retried.
            if (_dataStoreConfigurations?.FallbackConnectionDataStoreId == null)
            {
                _logger.Warning("Application configuration file does not define a fallback connection data store id. " +
                                "This may lead to runtime exceptions if the application tries to access a specific data store that is not defined in the configuration file.");
            }

            _isInitialized = true;
        }
    }
}
