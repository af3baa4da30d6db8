/*
 * Copies the three local data stores (patient and test, configuration, audit trail) into a
 * configured backup folder, through a synchronous and an asynchronous entry point that follow the
 * same steps. Each run loads StandaloneApplicationBackupConfiguration, returns early when backup
 * is inactive and checks that the folder exists. It then backs up each store in a fixed order,
 * using the IProvideLocalDataStoreFileBackupService resolved for the store's ProviderId. Outcomes
 * become messages in a container keyed by a per-call GUID, with a success or failure summary. The
 * two paths differ on errors: the synchronous helper rethrows, while the asynchronous one returns
 * false.
 */
using QuareVel.ANNA.Dto.SystemRecoveryManagement;
using QuareVel.ANNA.Services.Model;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.FileSystem.Contracts.Services;
using QuareVel.IoC.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.Messaging.Contracts.Services;
using QuareVel.SystemRecoveryManagement.Contracts;
using QuareVel.SystemRecoveryManagement.Model;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.ANNA.Services.Services.SystemRecoveryManagement
{
    /// <summary>
    /// This service is used to backup the local database files.
    /// </summary>
    public class StandaloneApplicationBackupService : IApplicationBackupService
    {
        #region Fields

        /// <summary>
        /// Created in the constructor under Constants.LoggerName and used for per-store and
        /// whole-run errors.
        /// </summary>
        private readonly ILogger _logger;
        /// <summary>
        /// Resolves the provider-specific file backup service by a store's ProviderId and reports
        /// whether one is registered.
        /// </summary>
        private readonly ITypeResolverService _typeResolverService;
        /// <summary>
        /// Used only to check that the configured backup folder exists before any store is touched.
        /// </summary>
        private readonly IProvideFileSystemOperationsService _fileSystemOperationService;
        /// <summary>
        /// Maps each store id to connection information whose ProviderId picks the backup
        /// implementation.
        /// </summary>
        private readonly IProvideDataStoreConnectionInformationService _dataStoreConnectionInformationService;
        /// <summary>
        /// Supplies IsBackupActive and BackupFolder, reloaded at the start of every run rather than
        /// cached.
        /// </summary>
        private readonly ILoadConfigurationService<StandaloneApplicationBackupConfiguration> _loadLocalDataStoreBackupConfigurationService;
        /// <summary>
        /// Owns the message containers; each run addresses its container and summary through its
        /// own GUID.
        /// </summary>
        private readonly IMessagingContainerManagerService _messagingContainerManager;

        #endregion

        #region Constructors

        /// <summary>
        /// Every dependency is required. The log factory is only used to build the logger, so it is
        /// checked but not stored.
        /// </summary>
        public StandaloneApplicationBackupService(
            ILogFactoryService logFactoryService,
            ITypeResolverService typeResolverService,
            IProvideFileSystemOperationsService fileSystemOperationService,
            IProvideDataStoreConnectionInformationService dataStoreConnectionInformationService,
            ILoadConfigurationService<StandaloneApplicationBackupConfiguration> loadLocalDataStoreBackupConfigurationService,
            IMessagingContainerManagerService messagingContainerManager)
        {
            if (logFactoryService == null)
            {
                throw new ArgumentNullException(nameof(logFactoryService));
            }

            _typeResolverService = typeResolverService ?? throw new ArgumentNullException(nameof(typeResolverService));
            _fileSystemOperationService = fileSystemOperationService ?? throw new ArgumentNullException(nameof(fileSystemOperationService));
            _dataStoreConnectionInformationService = dataStoreConnectionInformationService ?? throw new ArgumentNullException(nameof(dataStoreConnectionInformationService));
            _loadLocalDataStoreBackupConfigurationService = loadLocalDataStoreBackupConfigurationService ?? throw new ArgumentNullException(nameof(loadLocalDataStoreBackupConfigurationService));
            _messagingContainerManager = messagingContainerManager ?? throw new ArgumentNullException(nameof(messagingContainerManager));

            // Create a logger.

            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        #endregion

        #region Methods

        public bool TryBackup()
        {
            // A fresh id per call, so concurrent or repeated runs never share a container. The
            // catch block uses it to set the failure summary.
            var messageSourceId = Guid.NewGuid();

            // Everything, including loading the configuration, runs inside this try. When backup
            // is inactive the method returns true with no messages added and no summary set.
            try
            {
                // Create a messaging container.

                var messageContainer = _messagingContainerManager.CreateMessageContainer<SystemRecoveryMessageCategory>(messageSourceId);

                // Load backup configuration.

                var localDataStoreBackupConfiguration = _loadLocalDataStoreBackupConfigurationService.Load();

                // Is the backup active?

                if (!localDataStoreBackupConfiguration.IsBackupActive)
                {
                    // Nothing to do.

                    return true;
                }

                // Does the backup folder exist?

                if (string.IsNullOrWhiteSpace(localDataStoreBackupConfiguration.BackupFolder) ||
                    !_fileSystemOperationService.DoesFolderExist(localDataStoreBackupConfiguration.BackupFolder))
                {
                    // Reached when the folder is null, empty, whitespace or absent on disk. The
                    // configured value, or an empty string when it is null, goes with the message,
                    // and no store is attempted.
                    messageContainer.Add(SystemRecoveryMessageCategory.DataStoreBackupFolderMissing, localDataStoreBackupConfiguration.BackupFolder ?? "");

                    // Update container.

                    _messagingContainerManager.SetSummary(messageSourceId, SystemRecoveryMessageSummary.DataStoreBackupFailed);

                    return false;
                }

                // Backup the patient and test database.

                var isPatientAndTestDataStoreBackupSuccessful = BackupLocalDataStore(Signatures.DataStorePatientAndTests, localDataStoreBackupConfiguration.BackupFolder);

                // There is no separate not-supported outcome here. Missing connection information
                // or an unresolvable provider counts as a failed backup of that store, and every
                // store adds exactly one message.
                if (isPatientAndTestDataStoreBackupSuccessful)
                {
                    messageContainer.Add(SystemRecoveryMessageCategory.PatientAndTestDataStoreBackedUpSuccessfully, null);
                }
                else
                {
                    messageContainer.Add(SystemRecoveryMessageCategory.PatientAndTestDataStoreBackupFailed, null);
                }

                // Backup the configuration database.

                var isConfigurationDataStoreBackupSuccessful = BackupLocalDataStore(Signatures.DataStoreConfigurations, localDataStoreBackupConfiguration.BackupFolder);

                if (isConfigurationDataStoreBackupSuccessful)
                {
                    messageContainer.Add(SystemRecoveryMessageCategory.ConfigurationDataStoreBackedUpSuccessfully, null);
                }
                else
                {
                    messageContainer.Add(SystemRecoveryMessageCategory.ConfigurationDataStoreBackupFailed, null);
                }

                // Backup the audit trail database.

                var isAuditTrailDataStoreBackupSuccessful = BackupLocalDataStore(Signatures.DataStoreAuditTrail, localDataStoreBackupConfiguration.BackupFolder);

                if (isAuditTrailDataStoreBackupSuccessful)
                {
                    messageContainer.Add(SystemRecoveryMessageCategory.AuditTrailDataStoreBackedUpSuccessfully, null);
                }
                else
                {
                    messageContainer.Add(SystemRecoveryMessageCategory.AuditTrailDataStoreBackupFailed, null);
                }

                // All three stores are attempted and recorded before this check, and one false
                // fails the run. For example, true, false, true returns false and leaves two
                // success messages and one failure message.
                if (!isPatientAndTestDataStoreBackupSuccessful ||
                    !isConfigurationDataStoreBackupSuccessful ||
                    !isAuditTrailDataStoreBackupSuccessful)
                {
                    // Update container.

                    _messagingContainerManager.SetSummary(messageSourceId, SystemRecoveryMessageSummary.DataStoreBackupFailed);

                    return false;
                }

                // Update container with success.

                _messagingContainerManager.SetSummary(messageSourceId, SystemRecoveryMessageSummary.DataStoreBackupSuccessfully);

                // Reached only when all three stores reported true; the container then holds three
                // success messages.
                return true;
            }
            catch (Exception e)
            {
                // Log error.

                _logger.Error(e, "A failure occurred while running local database backup.");

                // Update container.

                _messagingContainerManager.SetSummary(messageSourceId, SystemRecoveryMessageSummary.DataStoreBackupFailed);

                // Exceptions rethrown by BackupLocalDataStore end up here, so the stores after the
                // failing one are skipped. Unlike the async path, the exception is not passed to
                // SetSummary.
                return false;
            }
        }

        /// <summary>
        /// Same steps as TryBackup, awaiting each store in turn. The token is only handed to the
        /// provider's backup call and is not checked between stores.
        /// </summary>
        public async Task<bool> TryBackupAsync(CancellationToken cancellationToken)
        {
            var messageSourceId = Guid.NewGuid();

            try
            {
                // Create a messaging container.

                var messageContainer = _messagingContainerManager.CreateMessageContainer<SystemRecoveryMessageCategory>(messageSourceId);

                // Load backup configuration.

                var localDataStoreBackupConfiguration = _loadLocalDataStoreBackupConfigurationService.Load();

                // Is the backup active?

                if (!localDataStoreBackupConfiguration.IsBackupActive)
                {
                    // Nothing to do.

                    return true;
                }

                // Does the backup folder exist?

                if (string.IsNullOrWhiteSpace(localDataStoreBackupConfiguration.BackupFolder) ||
                    !_fileSystemOperationService.DoesFolderExist(localDataStoreBackupConfiguration.BackupFolder))
                {
                    messageContainer.Add(SystemRecoveryMessageCategory.DataStoreBackupFolderMissing, localDataStoreBackupConfiguration.BackupFolder ?? "");

                    // Update container.

                    _messagingContainerManager.SetSummary(messageSourceId, SystemRecoveryMessageSummary.DataStoreBackupFailed);

                    return false;
                }

                // Backup the patient and test database.

                var isPatientAndTestDataStoreBackupSuccessful = await BackupLocalDataStoreAsync(Signatures.DataStorePatientAndTests, localDataStoreBackupConfiguration.BackupFolder, cancellationToken);

                // BackupLocalDataStoreAsync turns provider exceptions, including cancellation,
                // into false. A failing or cancelled store is therefore recorded as failed, and
                // the next store is still attempted with the same token.
                if (isPatientAndTestDataStoreBackupSuccessful)
                {
                    messageContainer.Add(SystemRecoveryMessageCategory.PatientAndTestDataStoreBackedUpSuccessfully, null);
                }
                else
                {
                    messageContainer.Add(SystemRecoveryMessageCategory.PatientAndTestDataStoreBackupFailed, null);
                }

                // Backup the configuration database.

                var isConfigurationDataStoreBackupSuccessful = await BackupLocalDataStoreAsync(Signatures.DataStoreConfigurations, localDataStoreBackupConfiguration.BackupFolder, cancellationToken);

                if (isConfigurationDataStoreBackupSuccessful)
                {
                    messageContainer.Add(SystemRecoveryMessageCategory.ConfigurationDataStoreBackedUpSuccessfully, null);
                }
                else
                {
                    messageContainer.Add(SystemRecoveryMessageCategory.ConfigurationDataStoreBackupFailed, null);
                }

                // Backup the audit trail database.

                var isAuditTrailDataStoreBackupSuccessful = await BackupLocalDataStoreAsync(Signatures.DataStoreAuditTrail, localDataStoreBackupConfiguration.BackupFolder, cancellationToken);

                if (isAuditTrailDataStoreBackupSuccessful)
                {
                    messageContainer.Add(SystemRecoveryMessageCategory.AuditTrailDataStoreBackedUpSuccessfully, null);
                }
                else
                {
                    messageContainer.Add(SystemRecoveryMessageCategory.AuditTrailDataStoreBackupFailed, null);
                }

                // Because the helper never rethrows provider errors, this is the usual failure
                // route for the async path rather than the catch below.
                if (!isPatientAndTestDataStoreBackupSuccessful ||
                    !isConfigurationDataStoreBackupSuccessful ||
                    !isAuditTrailDataStoreBackupSuccessful)
                {
                    // Update container.

                    _messagingContainerManager.SetSummary(messageSourceId, SystemRecoveryMessageSummary.DataStoreBackupFailed);

                    return false;
                }

                // Update container with success.

                _messagingContainerManager.SetSummary(messageSourceId, SystemRecoveryMessageSummary.DataStoreBackupSuccessfully);

                return true;
            }
            catch (Exception e)
            {
                // Log error.

                _logger.Error(e, "A failure occurred while running local database backup.");

                // Update container.

                _messagingContainerManager.SetSummary(messageSourceId, SystemRecoveryMessageSummary.DataStoreBackupFailed, e);

                // Only failures outside the per-store helper reach here, such as loading the
                // configuration or checking the folder. This path also attaches the exception to
                // the summary.
                return false;
            }
        }

        /// <summary>
        /// Returns false when the store has no connection information or no backup service for its
        /// provider; otherwise it returns the provider's own result.
        /// </summary>
        private bool BackupLocalDataStore(
            Guid dataStoreId,
            string targetFolder)
        {
            // Load configuration.

            var dataStoreInformation = _dataStoreConnectionInformationService.Load(dataStoreId);

            if (dataStoreInformation == null)
            {
                return false;
            }

            // Check if a backup service can be resolved.

            if (!_typeResolverService.IsResolvable<IProvideLocalDataStoreFileBackupService>(dataStoreInformation.ProviderId))
            {
                return false;
            }

            // Backup.

            try
            {
                // Resolved on every call for this store's provider, so the three stores may use
                // different implementations.
                var dataStoreBackupService = _typeResolverService.Resolve<IProvideLocalDataStoreFileBackupService>(dataStoreInformation.ProviderId);

                var result = dataStoreBackupService.TryBackup(dataStoreId, targetFolder);

                return result;
            }
            catch (Exception e)
            {
                _logger.Error(e, $"Failure while backing up data store \"{dataStoreId}\" to \"{targetFolder}\".");

                // Rethrown after logging with the store id and folder, which aborts TryBackup's
                // remaining stores through its outer catch.
                throw;
            }
        }

        /// <summary>
        /// Mirrors BackupLocalDataStore but reports every provider exception as false instead of
        /// rethrowing.
        /// </summary>
        private async Task<bool> BackupLocalDataStoreAsync(
            Guid dataStoreId,
            string targetFolder,
            CancellationToken cancellationToken)
        {
            // Check sanity.

            if (string.IsNullOrWhiteSpace(targetFolder))
            {
                // TryBackupAsync has already rejected a blank folder, so this cannot fire from
                // there. The guard sits outside the try, so if it did fire it would propagate
                // instead of becoming false.
                throw new ArgumentNullException(nameof(targetFolder));
            }

            // Load configuration.

            var dataStoreInformation = _dataStoreConnectionInformationService.Load(dataStoreId);

            if (dataStoreInformation == null)
            {
                return false;
            }

            // Check if a backup service can be resolved.

            if (!_typeResolverService.IsResolvable<IProvideLocalDataStoreFileBackupService>(dataStoreInformation.ProviderId))
            {
                return false;
            }

            // Backup.

            try
            {
                var dataStoreBackupService = _typeResolverService.Resolve<IProvideLocalDataStoreFileBackupService>(dataStoreInformation.ProviderId);

                var result = await dataStoreBackupService.TryBackupAsync(dataStoreId, targetFolder, cancellationToken);

                return result;
            }
            catch (Exception e)
            {
                _logger.Error(e, $"Failure while backing up data store \"{dataStoreId}\" to \"{targetFolder}\" async.");

                // Returning false keeps provider errors and cancellation away from
                // TryBackupAsync's outer catch, so the remaining stores still run.
                return false;
            }
        }

        #endregion
    }
}
