/*
 * Runs one OZ7 export preset as a single unit of work and reports its outcome through a messaging
 * container. RunAsync creates a container under a fresh source id, opens an audit-trail
 * transaction on the patient-and-tests data store, loads the preset and hands it to the export
 * service. It commits or rolls back according to the summary it gets back. Whatever happens, it
 * stores a final summary for that same container id in the finally block.
 */
using QuareVel.AuditTrail.Contracts.Model;
using QuareVel.Calendar.Contracts.Services;
using QuareVel.DataExchange.Oz7.Contracts.Model;
using QuareVel.DataExchange.Oz7.Contracts.Services;
using QuareVel.DataExchange.Oz7.Model.MessageHub;
using QuareVel.DataExchange.Oz7.Resources;
using QuareVel.DataExchangeManagement.Model;
using QuareVel.DataExchangeManagement.Services;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.Messaging.Contracts.Services;
using QuareVel.UserManagement.Contracts.Services;

namespace QuareVel.DataExchange.Oz7.Services;

internal class Oz7ExecuteDataExchangePresetService : IExecuteDataExchangePresetService
{
    private readonly ILogger _logger;
    private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
    private readonly IProvideOz7ExportService _oz7ExportService;
    private readonly ILoadDataExchangeConfigurationService _dataExchangeConfigurationLoadService;
    private readonly IProvideDateTimeInformation _dataDateTimeInformationService;
    private readonly IUserManagementSystemInformationService _userInformationService;
    private readonly IMessagingContainerManagerService _messagingContainerManagerService;

    public Oz7ExecuteDataExchangePresetService(
        ILogFactoryService logFactoryService,
        IProvideDataStoreFactoryService dataStoreFactoryService,
        IProvideOz7ExportService oz7ExportService,
        ILoadDataExchangeConfigurationService dataExchangeConfigurationLoadService,
        IUserManagementSystemInformationService userInformationService,
        IProvideDateTimeInformation dataDateTimeInformationService,
        IMessagingContainerManagerService messagingContainerManagerService)
    {
        if (logFactoryService is null)
        {
            throw new ArgumentNullException(nameof(logFactoryService));
        }

        _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
        _oz7ExportService = oz7ExportService ?? throw new ArgumentNullException(nameof(oz7ExportService));
        _dataExchangeConfigurationLoadService = dataExchangeConfigurationLoadService ?? throw new ArgumentNullException(nameof(dataExchangeConfigurationLoadService));
        _userInformationService = userInformationService ?? throw new ArgumentNullException(nameof(userInformationService));
        _dataDateTimeInformationService = dataDateTimeInformationService ?? throw new ArgumentNullException(nameof(dataDateTimeInformationService));
        _messagingContainerManagerService = messagingContainerManagerService ?? throw new ArgumentNullException(nameof(messagingContainerManagerService));

        // The logger is built only after the factory has passed its null check, because the
        // constructor calls Create on it.
        _logger = logFactoryService.Create(Model.Constants.LoggerName);
    }

    public async Task RunAsync(Guid dataExchangePresetId,
        CancellationToken cancellationToken)
    {
        _logger.Info("Starting OZ7 data exchange ...");
        // Starts with Ok and no summary data. These values stay in place when the run returns
        // early or fails before the export result is assigned.
        var (summary, summaryData) = (Oz7DataExchangeSummary.Ok, null as Oz7DataExchangeSummaryData)!;
        IMessagingService<Oz7DataExchangeMessageCategory>? messagingService = null;

        IProvideDataStoreService? patientAndTestsDatabaseStoreService = null;
        // This one id links the message container, the export service's messages and the final
        // SetSummary call.
        var messageContainerSourceId = Guid.NewGuid();

        // Stays false unless the export finishes with a non-Error summary. A missing preset or any
        // exception therefore ends with an Error summary in finally.
        var good = false;

        try
        {
            // Created inside the try block, so a failure here reaches the catch while
            // messagingService is still null.
            messagingService = _messagingContainerManagerService.CreateMessageContainer<Oz7DataExchangeMessageCategory>(messageContainerSourceId);

            // The audit session records the current time and user. The user fields are null when
            // no authentication information is available.
            var session = new AuditTrailSession
            {
                Id = Guid.NewGuid(),
                Origin = AuditTrailSignatures.SessionOriginDataExchangeOz7Execution,
                Timestamp = _dataDateTimeInformationService.Now,
                UserId = _userInformationService.AuthenticationUserInformation?.UserId,
                UserLoginName = _userInformationService.AuthenticationUserInformation?.UserLoginName
            };

            patientAndTestsDatabaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(Signatures.DataStorePatientAndTests);

            // The transaction is opened before the preset is loaded and exported, so all writes
            // from the export share it.
            patientAndTestsDatabaseStoreService.StartTransaction(session);

            var (_, preset) = _dataExchangeConfigurationLoadService.Load<Oz7ExportConfigurationSetting>(dataExchangePresetId);

            if (preset is null)
            {
                _logger.Info($"No Oz7 preset configuration found for \"{dataExchangePresetId}\".");

                messagingService.Add(Oz7DataExchangeMessageCategory.ConfigurationMissing, StringResources.Oz7ExportService_Message_ConfigurationNotAvailable);
                // The transaction is committed even though nothing was exported. Because good is
                // still false, the summary stored in finally is Error.
                patientAndTestsDatabaseStoreService.Commit();

                return;
            }

            (summary, summaryData) = await _oz7ExportService.ExportAsync(preset, messageContainerSourceId, cancellationToken);

            // Any summary other than Error counts as success. For example, Ok leads to a commit,
            // while Error leads to a rollback.
            good = summary != Oz7DataExchangeSummary.Error;

            if (good)
            {
                patientAndTestsDatabaseStoreService.Commit();
            }
            else
            {
                patientAndTestsDatabaseStoreService.Rollback();
            }
        }
        catch (Exception exception)
        {
            _logger.Error(exception, "OZ7 data exchange failure.");
            good = false;

            // The null-conditional call is needed because the exception may have occurred before
            // the container was created.
            messagingService?.Add(Oz7DataExchangeMessageCategory.GeneralFailureWhileExportingData, exception.Message);

            // The store may not have been obtained yet, so rollback is skipped in that case.
            patientAndTestsDatabaseStoreService?.Rollback();
        }
        finally
        {
            // For example, an export returning Ok sets good to true and Ok is stored. After an
            // exception, Error is stored with whatever summaryData was assigned, possibly null.
            var finealSummary = good ? summary : Oz7DataExchangeSummary.Error;

            // Runs on every path, including the early return and exceptions, so each run gets a
            // summary.
            _messagingContainerManagerService.SetSummary(messageContainerSourceId, finealSummary, summaryData);

            _logger.Info("Finished OZ7 data exchange.");
        }
    }
}
