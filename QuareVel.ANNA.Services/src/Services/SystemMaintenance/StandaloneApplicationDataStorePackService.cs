/*
 * Packs the three local data stores (patient and test, configuration, audit trail) in turn and
 * reports the outcome through a message container. TryPack drives the sequence. For each store it
 * calls PackLocalDataStore, which loads the store's connection information, resolves the pack
 * service registered for its ProviderId and maps the result to a DataStorePackResult. Per-store
 * outcomes become messages in a container keyed by a fresh GUID, and at the end a summary is set
 * or the empty container is deleted. An exception in any store stops the sequence and the whole
 * call returns Failure.
 */
using QuareVel.ANNA.Dto.SystemMaintenance;
using QuareVel.ANNA.Services.Contracts.SystemMaintenance;
using QuareVel.ANNA.Services.Model;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.IoC.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.Messaging.Contracts.Services;
using System;
using System.Collections.Generic;
using System.Linq;

namespace QuareVel.ANNA.Services.Services.SystemMaintenance
{
    /// <summary>
    /// This service is used to compress the local database files.
    /// </summary>
    internal class StandaloneApplicationDataStorePackService : IProvideStandaloneApplicationDataStorePackService
    {
        #region Fields

        /// <summary>
        /// Built once in the constructor from the injected factory under Constants.LoggerName. It
        /// logs both per-store failures and whole-run failures.
        /// </summary>
        private readonly ILogger _logger;
        /// <summary>
        /// Checks whether a provider supports packing and resolves the IPackLocalDataStoreService
        /// registered for a store's ProviderId.
        /// </summary>
        private readonly ITypeResolverService _typeResolverService;
        /// <summary>
        /// Maps a data store id to its connection information, whose ProviderId selects the pack
        /// implementation.
        /// </summary>
        private readonly IProvideDataStoreConnectionInformationService _dataStoreConnectionInformationService;
        private readonly IMessagingContainerManagerService _messagingContainerManager;

        #endregion

        #region Constructors

        /// <summary>
        /// All four dependencies are required. The log factory is only used here to create the
        /// logger, so it is checked but not stored.
        /// </summary>
        public StandaloneApplicationDataStorePackService(
            ILogFactoryService logFactoryService,
            ITypeResolverService typeResolverService,
            IProvideDataStoreConnectionInformationService dataStoreConnectionInformationService,
            IMessagingContainerManagerService messagingContainerManager)
        {
            // Check sanity.

            if (logFactoryService == null)
            {
                throw new ArgumentNullException(nameof(logFactoryService));
            }

            _typeResolverService = typeResolverService ?? throw new ArgumentNullException(nameof(typeResolverService));
            _dataStoreConnectionInformationService = dataStoreConnectionInformationService ?? throw new ArgumentNullException(nameof(dataStoreConnectionInformationService));
            _messagingContainerManager = messagingContainerManager ?? throw new ArgumentNullException(nameof(messagingContainerManager));

            // Create a logger.

            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        #endregion

        #region Methods

        public DataStorePackResult TryPack()
        {
            // A new id per call gives each run its own container. The catch block reuses it to set
            // the failure summary.
            var messageSourceId = Guid.NewGuid();

            try
            {
                // Create a messaging container.

                var messageContainer = _messagingContainerManager.CreateMessageContainer<SystemMaintenanceMessageCategory>(messageSourceId);

                // Pack the patient and test database.

                var isPatientAndTestDataStorePackSuccessful = PackLocalDataStore(Signatures.DataStorePatientAndTests);

                // Each store has three possible outcomes. Success adds a success message, Failure
                // adds a failure message, and OperationNotSupported adds nothing, so a store whose
                // provider cannot pack stays silent.
                if (isPatientAndTestDataStorePackSuccessful == DataStorePackResult.Success)
                {
                    messageContainer.Add(SystemMaintenanceMessageCategory.PatientAndTestDataStorePackedSuccessfully, null);
                }
                else if (isPatientAndTestDataStorePackSuccessful != DataStorePackResult.OperationNotSupported)
                {
                    messageContainer.Add(SystemMaintenanceMessageCategory.PatientAndTestDataStorePackingFailed, null);
                }

                // Pack the configuration database.

                var isConfigurationDataStorePackSuccessful = PackLocalDataStore(Signatures.DataStoreConfigurations);

                if (isConfigurationDataStorePackSuccessful == DataStorePackResult.Success)
                {
                    messageContainer.Add(SystemMaintenanceMessageCategory.ConfigurationDataStorePackedSuccessfully, null);
                }
                else if (isConfigurationDataStorePackSuccessful != DataStorePackResult.OperationNotSupported)
                {
                    messageContainer.Add(SystemMaintenanceMessageCategory.ConfigurationDataStorePackingFailed, null);
                }

                // Pack the audit trail database.

                var isAuditTrailDataStorePackSuccessful = PackLocalDataStore(Signatures.DataStoreAuditTrail);

                if (isAuditTrailDataStorePackSuccessful == DataStorePackResult.Success)
                {
                    messageContainer.Add(SystemMaintenanceMessageCategory.AuditTrailDataStorePackedSuccessfully, null);
                }
                else if (isAuditTrailDataStorePackSuccessful != DataStorePackResult.OperationNotSupported)
                {
                    messageContainer.Add(SystemMaintenanceMessageCategory.AuditTrailDataStorePackingFailed, null);
                }

                // Update the container.

                var dataStorePackResults = new List<DataStorePackResult>
                {
                    isPatientAndTestDataStorePackSuccessful,
                    isConfigurationDataStorePackSuccessful,
                    isAuditTrailDataStorePackSuccessful
                };

                // A single Failure fails the whole run even if other stores packed, while
                // OperationNotSupported does not count as a failure. For example, Success,
                // OperationNotSupported, Failure returns Failure.
                if (dataStorePackResults.Any(pr => pr == DataStorePackResult.Failure))
                {
                    _messagingContainerManager.SetSummary(messageSourceId, SystemMaintenanceMessageSummary.DataStorePackingFailed);

                    return DataStorePackResult.Failure;
                }

                // Only Success and OperationNotSupported results reach this point. If at least one
                // store packed, a message exists and the summary is set to success. If all three
                // were not supported, the container is empty and is removed, yet the call still
                // returns Success.
                if (messageContainer.Any())
                {
                    _messagingContainerManager.SetSummary(messageSourceId, SystemMaintenanceMessageSummary.DataStorePackingSuccessfully);
                }
                else
                {
                    // No message -> remove container.

                    _messagingContainerManager.DeleteMessageContainer(messageSourceId);
                }

                return DataStorePackResult.Success;
            }
            catch (Exception e)
            {
                // Exceptions rethrown by PackLocalDataStore arrive here after being logged there.
                // The stores after the throwing one are not packed, and messages already added for
                // earlier stores stay in the container.
                _logger.Error(e, "A failure occurred while packing local database.");

                _messagingContainerManager.SetSummary(messageSourceId, SystemMaintenanceMessageSummary.DataStorePackingFailed);

                return DataStorePackResult.Failure;
            }
        }

        /// <summary>
        /// Returns Failure when the store has no connection information and OperationNotSupported
        /// when no pack service is registered for its provider. Otherwise it returns Success or
        /// Failure from the provider's boolean.
        /// </summary>
        private DataStorePackResult PackLocalDataStore(
            Guid dataStoreId)
        {
            // Load configuration.

            var dataStoreInformation = _dataStoreConnectionInformationService.Load(dataStoreId);

            if (dataStoreInformation == null)
            {
                return DataStorePackResult.Failure;
            }

            // Check if a pack service can be resolved.

            if (!_typeResolverService.IsResolvable<IPackLocalDataStoreService>(dataStoreInformation.ProviderId))
            {
                return DataStorePackResult.OperationNotSupported;
            }

            // Pack.

            try
            {
                // Resolved anew on every call and keyed by this store's provider, so the three
                // stores may use different implementations.
                var dataStorePackService = _typeResolverService.Resolve<IPackLocalDataStoreService>(dataStoreInformation.ProviderId);

                var isSuccessful = dataStorePackService.TryPack(dataStoreId);

                return isSuccessful
                    ? DataStorePackResult.Success
                    : DataStorePackResult.Failure;
            }
            catch (Exception e)
            {
                _logger.Error(e, $"Failure while packing data store \"{dataStoreId}\".");

                // Rethrown rather than mapped to Failure, so TryPack's catch ends the whole run.
                // The error is logged twice: here with the store id, and again there.
                throw;
            }
        }

        #endregion
    }
}
