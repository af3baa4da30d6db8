/*
 * Runs one Audble data exchange preset from start to finish and always reports its outcome. A
 * message container is created under a fresh id, and that same id is handed to the exporter so
 * that all messages and the final summary land in one place. The patient-and-tests data store
 * opens a transaction under an audit trail session before the preset's configuration is loaded.
 * The export is then delegated, and the transaction is committed or rolled back depending on the
 * returned summary. A finally block writes the summary, so it is set on normal completion, on
 * early return and on exceptions.
 */
using QuareVel.AuditTrail.Contracts.Model;
using QuareVel.Calendar.Contracts.Services;
using QuareVel.DataExchange.Audble.Contracts.Model;
using QuareVel.DataExchange.Audble.Contracts.Services;
using QuareVel.DataExchange.Audble.Model;
using QuareVel.DataExchange.Audble.Model.MessageHub;
using QuareVel.DataExchangeManagement.Model;
using QuareVel.DataExchangeManagement.Services;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.Messaging.Contracts.Services;
using QuareVel.UserManagement.Contracts.Services;

namespace QuareVel.DataExchange.Audble.Services;

/// <summary>
/// Implementation of IExecuteDataExchangePresetService that ties configuration loading, the data
/// store transaction and the Audble export together.
/// </summary>
internal class AudbleExecuteDataExchangePresetService : IExecuteDataExchangePresetService
{
    /// <summary>
    /// Created from the log factory under Constants.LoggerName rather than injected directly.
    /// </summary>
    private readonly Logger.Contracts.Services.ILogger _logger;
    private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
    private readonly IExportAudbleDataService _audbleDataExportService;
    private readonly ILoadDataExchangeConfigurationService _dataExchangeConfigurationLoadService;
    private readonly IProvideDateTimeInformation _dataDateTimeInformationService;
    private readonly IUserManagementSystemInformationService _userInformationService;
    private readonly IMessagingContainerManagerService _messagingContainerManagerService;

    public AudbleExecuteDataExchangePresetService(
        ILogFactoryService logFactoryService,
        IProvideDataStoreFactoryService dataStoreFactoryService,
        IExportAudbleDataService audbleDataExportService,
        ILoadDataExchangeConfigurationService dataExchangeConfigurationLoadService,
        IUserManagementSystemInformationService userInformationService,
        IProvideDateTimeInformation dataDateTimeInformationService,
        IMessagingContainerManagerService messagingContainerManagerService)
    {
        // The log factory is checked on its own because it is not stored; it is used only once to
        // create _logger below.
        if (logFactoryService is null)
        {
            throw new ArgumentNullException(nameof(logFactoryService));
        }

        _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
        _audbleDataExportService = audbleDataExportService ?? throw new ArgumentNullException(nameof(audbleDataExportService));
        _dataExchangeConfigurationLoadService = dataExchangeConfigurationLoadService ?? throw new ArgumentNullException(nameof(dataExchangeConfigurationLoadService));
        _userInformationService = userInformationService ?? throw new ArgumentNullException(nameof(userInformationService));
        _dataDateTimeInformationService = dataDateTimeInformationService ?? throw new ArgumentNullException(nameof(dataDateTimeInformationService));
        _messagingContainerManagerService = messagingContainerManagerService ?? throw new ArgumentNullException(nameof(messagingContainerManagerService));

        _logger = logFactoryService.Create(Constants.LoggerName);
    }

    /// <summary>
    /// RunAsync does not rethrow. Every exception, including an OperationCanceledException from the
    /// token, is logged and turned into an Error summary.
    /// </summary>
    public async Task RunAsync(Guid dataExchangePresetId, CancellationToken cancellationToken)
    {
        this._logger.Info("Starting audble data exchange ...");
        // Defaults to Ok with no data. The status is still reported as Error unless good becomes
        // true, so this default only supplies the data part on failure paths.
        var resultSummary = (AudbleDataExchangeSummary.Ok, null as AudbleDataExchangeSummaryData);

        IMessagingService<AudbleDataExchangeMessageCategory>? messagingService = null;
        IProvideDataStoreService? patientAndTestsDatabaseStoreService = null;
        // This id keys the message container, is passed to ExportAsync, and is used again by
        // SetSummary, which ties the exporter's messages and the summary to the same container.
        var messageContainerSourceId = Guid.NewGuid();
        // Starts false, so the missing-configuration return and any exception both end up
        // reporting Error in the finally block.
        var good = false;
        try
        {
            messagingService = _messagingContainerManagerService.CreateMessageContainer<AudbleDataExchangeMessageCategory>(messageContainerSourceId);
            // The user fields use null-conditional access, so a run with no authenticated user
            // records null UserId and UserLoginName instead of failing.
            var auditTrailSession = new AuditTrailSession
            {
                Id = Guid.NewGuid(),
                Origin = AuditTrailSignatures.SessionOriginDataExchangeAudbleExecution,
                Timestamp = this._dataDateTimeInformationService.Now,
                UserId = this._userInformationService.AuthenticationUserInformation?.UserId,
                UserLoginName = this._userInformationService.AuthenticationUserInformation?.UserLoginName
            };

            patientAndTestsDatabaseStoreService = this._dataStoreFactoryService.Get<IProvideDataStoreService>(Signatures.DataStorePatientAndTests);

            // The transaction starts before the configuration is loaded, which is why the
            // missing-configuration branch still commits it before returning.
            patientAndTestsDatabaseStoreService.StartTransaction(auditTrailSession);
            (DataExchangeConfigurationPreset? preset, AudbleExportConfigurationSetting? configuration) = this._dataExchangeConfigurationLoadService.Load<AudbleExportConfigurationSetting>(dataExchangePresetId);
            if (configuration is null)
            {
                this._logger.Info($"No audble preset configuration found for \"{dataExchangePresetId}\".");
                messagingService?.Add(AudbleDataExchangeMessageCategory.PreConditionError_TaskConfigurationMissing, $"The audble configuration isn't available. Please check your configuration.");
                patientAndTestsDatabaseStoreService.Commit();
                return;
            }

            resultSummary = await this._audbleDataExportService.ExportAsync(preset.Name, configuration, messageContainerSourceId, cancellationToken);
            // Any status other than Error counts as success. For example, Ok commits, and the
            // export's own status and data are later written to the summary.
            good = resultSummary.Item1 != AudbleDataExchangeSummary.Error;
            if (good)
            {
                patientAndTestsDatabaseStoreService.Commit();
            }
            else
            {
                patientAndTestsDatabaseStoreService.Rollback();
            }
        }
        catch (Exception ex)
        {
            // The store and the messaging service can still be null here if creating the container
            // or getting the store threw, hence the null-conditional calls.
            this._logger.Error(ex, "audble data exchange failure.");
            good = false;
            messagingService?.Add(AudbleDataExchangeMessageCategory.Error_GeneralFailureWhileExportingData, ex.Message);
            patientAndTestsDatabaseStoreService?.Rollback();
        }
        finally
        {
            // Runs after the early return as well. The status is Error whenever good is false, and
            // Item2 is whatever the export returned, or null if it never ran.
            this._messagingContainerManagerService.SetSummary<AudbleDataExchangeSummary>(messageContainerSourceId, good ? resultSummary.Item1 : AudbleDataExchangeSummary.Error, resultSummary.Item2);
            this._logger.Info($"Finished audble data exchange.");
        }
    }
}
