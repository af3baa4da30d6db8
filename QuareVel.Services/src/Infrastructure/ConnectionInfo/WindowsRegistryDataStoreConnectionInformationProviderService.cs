/*
 * Looks up connection details for a data store by its Guid. Load first checks the settings
 * storage, which serves as a cache under a key built by GetDataStoreKeyName. On a miss, it builds
 * a registry path from the current application branding, the DataStoreConnections sub key and the
 * store id, and has the loader read that key from the local machine hive. The result is stored for
 * later calls. Load logs any failure and rethrows it, and Save is rejected outright.
 */
using System;
using System.Collections.Generic;
using QuareVel.ApplicationManagement.Contracts.Services;
using QuareVel.ApplicationManagement.Model;
using QuareVel.DataStore.Contracts.Model;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.Settings.Contracts.Services;
using QuareVel.WindowsRegistry.Contracts.Services;

namespace QuareVel.Infrastructure.ConnectionInfo
{
    /// <summary>
    /// <see cref="IProvideDataStoreConnectionInformationService"/>
    /// </summary>
    internal class WindowsRegistryDataStoreConnectionInformationProviderService : IProvideDataStoreConnectionInformationService
    {
        #region fields

        /// <summary>
        /// Created in the constructor from the log factory and used only in Load's catch block.
        /// </summary>
        private readonly ILogger _logger;
        /// <summary>
        /// Turns one registry key into a DataStoreConnectionInformation; only
        /// LoadDataStoreConnectionInformation calls it.
        /// </summary>
        private readonly ILoadWindowsRegistryConfigurationService<DataStoreConnectionInformation> _loadDataStoreConnectionConfigurationService;
        /// <summary>
        /// Queried on every registry read, so the branding is never cached by this class.
        /// </summary>
        private readonly IApplicationSystemInformationService _applicationSystemInformationService;
        /// <summary>
        /// Read and written only by Load, always under the key format from GetDataStoreKeyName.
        /// </summary>
        private readonly IProvideSettingsStorage _settingsStorage;

        /// <summary>
        /// Each branding has its own registry root; a branding missing here makes Load throw
        /// InvalidOperationException.
        /// </summary>
        private readonly Dictionary<ApplicationBranding, string> _windowsRegistryRootPathList = new Dictionary<ApplicationBranding, string>
        {
            {ApplicationBranding.Biologic, "Software\\Zalrorio medical\\BioLink"},
            {ApplicationBranding.Zalrorio, "Software\\Zalrorio medical\\ALGOLink"},
            {ApplicationBranding.OneZalrorio, "Software\\Zalrorio medical\\OneLink"},
            {ApplicationBranding.Jaltatec, "Software\\Jaltatec\\AccuLink"},
            {ApplicationBranding.QuareVel, "Software\\QUAREVEL GmbH\\QLINK"}
        };

        /// <summary>
        /// Path segment placed between the branding root and the store id.
        /// </summary>
        private readonly string _registrySubKeyDataStoreConnections = "DataStoreConnections";

        #endregion

        #region constructors and destructors

        /// <summary>
        /// All four dependencies are required; a null one throws ArgumentNullException naming that
        /// parameter.
        /// </summary>
        public WindowsRegistryDataStoreConnectionInformationProviderService(
            ILogFactoryService logFactoryService,
            ILoadWindowsRegistryConfigurationService<DataStoreConnectionInformation> loadDataStoreConnectionConfigurationService,
            IApplicationSystemInformationService applicationSystemInformationService,
            IProvideSettingsStorage settingsStorage)
        {
            // Checked by hand because the factory is not kept; it is used only once, to create the
            // logger below.
            if (logFactoryService is null)
            {
                throw new ArgumentNullException(nameof(logFactoryService));
            }

            _loadDataStoreConnectionConfigurationService = loadDataStoreConnectionConfigurationService ?? throw new ArgumentNullException(nameof(loadDataStoreConnectionConfigurationService));
            _applicationSystemInformationService = applicationSystemInformationService ?? throw new ArgumentNullException(nameof(applicationSystemInformationService));
            _settingsStorage = settingsStorage ?? throw new ArgumentNullException(nameof(settingsStorage));
            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        #endregion

        #region IProvideDataStoreConnectionInformationService implementations

        /// <summary>
        /// <see cref="DataStoreConnectionInformation"/>
        /// </summary>
        /// <exception cref="InvalidOperationException">Application branding is invalid.</exception>
        public DataStoreConnectionInformation Load(Guid dataStoreId)
        {
            try
            {
                // Gives the same text as the lookup key below, so an entry stored after a miss is
                // found by the next call for the same id.
                var dataStoreKey = $"{GetDataStoreKeyName(dataStoreId)}";

                // Cache hit under "DataStore_{id}" skips the registry read.
                if (_settingsStorage.TryGet<DataStoreConnectionInformation>(GetDataStoreKeyName(dataStoreId), out var dataStoreConnectionInformation))
                {
                    return dataStoreConnectionInformation;
                }

                // Reached only on a cache miss; an unknown branding or a loader failure goes
                // straight to the catch block, and nothing is stored.
                var loadedInformation = LoadDataStoreConnectionInformation(dataStoreId);

                // The result of TryStore is ignored; if storing fails, the next call reads the
                // registry again.
                _settingsStorage.TryStore(dataStoreKey, loadedInformation);

                return loadedInformation;
            }
            catch (Exception exception)
            {
                // The message quotes the requested id so the failing store can be identified in
                // the log.
                _logger.Error(exception, $"Failure while loading configuration for data store ID \"{dataStoreId}\"");
                // Logged and rethrown, so callers such as the skip check see the failure.
                throw;
            }
        }

        /// <exception cref="NotSupportedException">Saving data store connection information is not supported.</exception>
        public void Save(DataStoreConnectionInformation dataStoreConnectionInformation)
        {
            // Throws for any argument, null included, so callers can only read connection
            // information through this service.
            throw new NotSupportedException("Saving data store connection information is not supported.");
        }

        #endregion

        #region methods

        private DataStoreConnectionInformation LoadDataStoreConnectionInformation(Guid dataStoreId)
        {
            // The branding is resolved first, so an unknown branding fails before the registry is
            // touched.
            var applicationRootPath = GetApplicationRootPath();

            // For example, OneLink with store id G gives "Software\Zalrorio
            // medical\OneLink\DataStoreConnections\G".
            var registryKeyPath = $"{applicationRootPath}\\{_registrySubKeyDataStoreConnections}\\{dataStoreId}";

            // The path carries no hive prefix; the loader call itself selects the local machine
            // hive.
            var connectionInformation = _loadDataStoreConnectionConfigurationService.LoadFromHKeyLocalMachine(registryKeyPath);

            // The id is set from the argument, whatever the registry values hold.
            connectionInformation.DataStoreId = dataStoreId;
            
            return connectionInformation;
        }

        /// <exception cref="InvalidOperationException">Application branding is invalid.</exception>
        private string GetApplicationRootPath()
        {
            // Get() is called on every read, so a branding change between calls picks a different
            // root path.
            var applicationBranding = _applicationSystemInformationService.Get().ApplicationBranding;
            // Empty or whitespace paths are handled like a missing branding.
            if (!_windowsRegistryRootPathList.TryGetValue(applicationBranding, out var applicationRootPath) ||
                string.IsNullOrWhiteSpace(applicationRootPath))
            {
                // The message names the branding value, which shows which dictionary entry is
                // missing.
                throw new InvalidOperationException($"Application branding \"{applicationBranding}\" is unknown. Connection information to data stores aren't available.");
            }

            return applicationRootPath;
        }

        #endregion

        /// <summary>
        /// Builds the "DataStore_" prefix followed by the Guid in its default hyphenated text form,
        /// so each store id maps to its own storage entry.
        /// </summary>
        private string GetDataStoreKeyName(Guid dataStoreId)
        {
            var key = $"DataStore_{dataStoreId}";
            return key;
        }
    }
}
