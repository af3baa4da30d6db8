/*
 * Carries out one S4H data exchange for a preset. It creates a message container and a tracking
 * context, opens an audit trail session, loads the preset settings and plugin options, and
 * validates the communication settings. It then exports patient test data inside a transaction on
 * the patient-and-tests store. If the export status is true, it imports configuration inside a
 * transaction on the configurations store. The outer finally submits tracking and sets the
 * container summary on every exit path, including early returns. The summary is Ok only when the
 * export reported no errors and the import succeeded.
 */
using System;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using PATH.DataExchange.PRISARIA.England.Contracts.Services;
using PATH.DataExchange.PRISARIA.England.Contracts.Services.Export;
using PATH.DataExchange.PRISARIA.England.Contracts.Services.Import;
using PATH.DataExchange.PRISARIA.England.Model;
using PATH.DataExchange.PRISARIA.England.ResourceFiles;
using QuareVel.DataExchangeManagement.Services;
using QuareVel.AuditTrail.Contracts.Model;
using QuareVel.Calendar.Contracts.Services;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Messaging.Contracts.Services;
using QuareVel.UserManagement.Contracts.Services;

namespace PATH.DataExchange.PRISARIA.England.Services
{
    internal class S4HExecuteDataExchangePresetService : IExecuteDataExchangePresetService
    {
        private IProvideDataStoreFactoryService DataStoreFactoryService { get; set; }
        private IProvideDateTimeInformation DataDateTimeInformationService { get; set; }
        private IUserManagementSystemInformationService UserInformationService { get; set; }
        private IMessagingContainerManagerService MessagingContainerManagerService { get; set; }
        private IProvideS4HConfigurationService S4HConfigurationService { get; set; }
        private IValidateS4HCommunicationSettingsService S4HSettingsValidationService { get; set; }
        private IProvideS4HTestExportService S4HTestExportService { get; set; }
        private IProvideS4HConfigurationImportService S4HConfigurationImportService { get; set; }
        private IProvideS4HDataExchangeTrackingManagerService S4HDataExchangeTrackingManagerService { get; set; }
        private QuareVel.ApplicationManagement.Contracts.Services.IProvideApplicationFileSystemOperatingService ApplicationFileService { get; set; }
        private QuareVel.Configuration.Contracts.Services.ILoadConfigurationService<Model.Configuration.S4HDataExchangePluginOptions> LoadS4HPluginOptionService { get; set; }

        private readonly QuareVel.Logger.Contracts.Services.ILogger _logger;

        /// <summary>
        /// Keeps each dependency exactly as passed, with no null checks. Only logFactoryService is
        /// used here, to create the logger under Constants.LoggerName.
        /// </summary>
        public S4HExecuteDataExchangePresetService(QuareVel.Logger.Contracts.Services.ILogFactoryService logFactoryService,
            IProvideDataStoreFactoryService dataStoreFactoryService,
            IProvideDateTimeInformation dataDateTimeInformationService,
            IUserManagementSystemInformationService userInformationService,
            IMessagingContainerManagerService messagingContainerManagerService,
            IProvideS4HConfigurationService s4HConfigurationService,
            IValidateS4HCommunicationSettingsService s4HSettingsValidationService,
            IProvideS4HTestExportService s4HTestExportService,
            IProvideS4HConfigurationImportService s4HConfigurationImportService,
            IProvideS4HDataExchangeTrackingManagerService s4HDataExchangeTrackingManagerService,
            QuareVel.ApplicationManagement.Contracts.Services.IProvideApplicationFileSystemOperatingService applicationFileService,
            QuareVel.Configuration.Contracts.Services.ILoadConfigurationService<Model.Configuration.S4HDataExchangePluginOptions> loadS4HPluginOptionService)
        {
            this.DataStoreFactoryService = dataStoreFactoryService;
            this.DataDateTimeInformationService = dataDateTimeInformationService;
            this.UserInformationService = userInformationService;
            this.MessagingContainerManagerService = messagingContainerManagerService;
            this.S4HConfigurationService = s4HConfigurationService;
            this.S4HSettingsValidationService = s4HSettingsValidationService;
            this.S4HTestExportService = s4HTestExportService;
            this.S4HConfigurationImportService = s4HConfigurationImportService;
            this.S4HDataExchangeTrackingManagerService = s4HDataExchangeTrackingManagerService;
            this.ApplicationFileService = applicationFileService;
            this.LoadS4HPluginOptionService = loadS4HPluginOptionService;
            this._logger = logFactoryService.Create(Constants.LoggerName);
        }

        #region IExecuteDataExchangePresetService Members

        public async Task RunAsync(Guid dataExchangePresetId, CancellationToken cancellationToken)
        {
            this._logger.Info("Starting S4H data exchange ...");
            // The same id is used to create the message container and later to set its summary in
            // the outer finally, which ties the two together.
            var messageContainerSourceId = Guid.NewGuid();
            // Only set at the end of the import step. Every earlier return leaves it false, so the
            // summary becomes WithErrors. That covers missing configuration, failed validation, an
            // export exception and an import exception.
            var isDataExchangeSuccessfully = false;

            var messageContainer = this.MessagingContainerManagerService.CreateMessageContainer<EspDataExchangeMessageCategory>(messageContainerSourceId);
            // The using declaration disposes the context when the method scope ends. The
            // try/finally below is nested inside that scope, so Submit and SetSummary run before
            // Dispose.
            using var dataExchangeContext = new S4HDataExchangeContext(
                this.S4HDataExchangeTrackingManagerService,
                messageContainer);

            try
            {
                // Tracking starts before any other step. Every later TrackMessage call and the
                // final Submit work on this same context.
                dataExchangeContext.TrackingService.Start(dataExchangeContext);
                // If no authenticated user information exists, the null-conditional operators
                // leave UserId and UserLoginName null.
                var auditTrailSession = new AuditTrailSession
                {
                    Id = Guid.NewGuid(),
                    Origin = AuditTrailSignatures.SessionOriginDataExchangeEspExecution,
                    Timestamp = this.DataDateTimeInformationService.Now,
                    UserId = this.UserInformationService.AuthenticationUserInformation?.UserId,
                    UserLoginName = this.UserInformationService.AuthenticationUserInformation?.UserLoginName
                };
                dataExchangeContext.AuditTrailSession = auditTrailSession;

                var s4HConfigurationSettings = this.S4HConfigurationService.GetSetting(dataExchangePresetId);
                // A null result covers a missing preset, a missing blob and a failed
                // deserialization alike. All three are tracked as ConfigurationMissing, and the
                // run ends through the outer finally.
                if (s4HConfigurationSettings == null)
                {
                    this._logger.Info($"No S4H preset found for {dataExchangePresetId}.");
                    dataExchangeContext.TrackingService.TrackMessage(dataExchangeContext,
                        EspDataExchangeMessageCategory.ConfigurationMissing,
                        EspResources.Esp_ConfigurationMissing);
                    return;
                }

                dataExchangeContext.S4HDataExchangePresetSettings = s4HConfigurationSettings;
                dataExchangeContext.PluginOptions = this.LoadS4HPluginOptionService.Load();

                // A report file prefix is built only when the Report flag is set in the export
                // tracking options. It combines the "S4H Reports" folder name, the session
                // timestamp and the session id.
                if (dataExchangeContext.PluginOptions.ExportDataTrackingOptions.HasFlag(PATH.DataExchange.PRISARIA.England.Model.Configuration.S4HDataTrackingOptions.Report))
                {
                    dataExchangeContext.TransmissionReportFilePrefix = this.ApplicationFileService.CreateFullApplicationDataFileName(@"S4H Reports", auditTrailSession.Timestamp, $"{dataExchangeContext.AuditTrailSession.Id}");
                }

                // A false result ends the run before any store transaction is started. The outer
                // finally still submits and records WithErrors.
                if (!await this.S4HSettingsValidationService.ValidateAsync(dataExchangeContext, cancellationToken))
                {
                    return;
                }

                (bool expStatus, bool withErrors, string tagResetPathAndFilename) s4HExportAllTestDataResult
                    = (true, false, null);

                // The export runs inside a transaction on the patient-and-tests store, opened with
                // the audit session.
                var patientDataStoreService = this.DataStoreFactoryService.Get<IProvideDataStoreService>(QuareVel.Signatures.DataStorePatientAndTests);
                // This flag decides whether the finally commits or rolls back. Only an exception
                // from StartTransaction or ExportAsync clears it.
                var exportPatientTestSuccessfully = true;

                try
                {
                    patientDataStoreService.StartTransaction(auditTrailSession);

                    s4HExportAllTestDataResult = await this.S4HTestExportService.ExportAsync(dataExchangeContext, cancellationToken);
                }
                catch (Exception ex)
                {
                    // The export status is forced to false, so the import step is skipped. The
                    // exception is not rethrown. It is tracked as an Error message together with
                    // the manufacturer id, site code and remote URL, and the run goes on to the
                    // outer finally.
                    exportPatientTestSuccessfully = false;
                    s4HExportAllTestDataResult = (false, true, null);
                    var msg = new StringBuilder(ex.Message);
                    msg.AppendLine();
                    msg.AppendLine("Technical Information:");
                    msg.AppendLine($"- Manufacturer ID '{dataExchangeContext.S4HDataExchangePresetSettings.ManufacturerId}'");
                    msg.AppendLine($"- Site Code '{dataExchangeContext.S4HDataExchangePresetSettings.HomeSite}'");
                    msg.AppendLine($"- URL '{dataExchangeContext.S4HDataExchangePresetSettings.EspRemoteAddress}'");

                    this._logger.Error(ex, "Exception while export test data to S4H.");

                    dataExchangeContext.TrackingService.TrackMessage(dataExchangeContext, EspDataExchangeMessageCategory.Error, msg.ToString());
                }
                finally
                {
                    // The transaction is committed even when ExportAsync returns normally with
                    // expStatus false or withErrors true. Only a thrown exception leads to
                    // rollback.
                    if (exportPatientTestSuccessfully)
                    {
                        patientDataStoreService.Commit();
                    }
                    else
                    {
                        patientDataStoreService.Rollback();
                    }
                }

                // Import runs only when the export status is true. tagResetPathAndFilename is
                // never read in this method.
                if (s4HExportAllTestDataResult.expStatus)
                {
                    // The flag is reused to decide commit or rollback for the configurations store
                    // transaction.
                    exportPatientTestSuccessfully = true;
                    patientDataStoreService = this.DataStoreFactoryService.Get<IProvideDataStoreService>(QuareVel.Signatures.DataStoreConfigurations);
                    try
                    {
                        patientDataStoreService = this.DataStoreFactoryService.Get<IProvideDataStoreService>(QuareVel.Signatures.DataStoreConfigurations);
                        patientDataStoreService.StartTransaction(auditTrailSession);

                        var importSuccess = await this.S4HConfigurationImportService.ImportConfigurationAsync(dataExchangeContext, cancellationToken);

                        // Example: an export result of (true, true, _) with a successful import
                        // gives false and a WithErrors summary. An export result of (true, false,
                        // _) with a successful import gives true and an Ok summary.
                        isDataExchangeSuccessfully = !s4HExportAllTestDataResult.withErrors && importSuccess;
                    }
                    catch (Exception ex)
                    {
                        // An import exception is tracked as an Error with the same technical
                        // details, the transaction is rolled back, and the method returns. The
                        // inner finally runs first, then the outer one.
                        var msg = new StringBuilder(ex.Message);
                        msg.AppendLine();
                        msg.AppendLine("Technical Information:");
                        msg.AppendLine($"- Manufacturer ID '{dataExchangeContext.S4HDataExchangePresetSettings.ManufacturerId}'");
                        msg.AppendLine($"- Site Code '{dataExchangeContext.S4HDataExchangePresetSettings.HomeSite}'");
                        msg.AppendLine($"- URL '{dataExchangeContext.S4HDataExchangePresetSettings.EspRemoteAddress}'");

                        exportPatientTestSuccessfully = false;
                        this._logger.Error(ex, "Exception while importing configuration data from S4H.");

                        dataExchangeContext.TrackingService.TrackMessage(dataExchangeContext, EspDataExchangeMessageCategory.Error, msg.ToString());

                        return;
                    }
                    finally
                    {
                        // The transaction is committed whenever no exception occurred, even if
                        // ImportConfigurationAsync returned false.
                        if (exportPatientTestSuccessfully)
                        {
                            patientDataStoreService.Commit();
                        }
                        else
                        {
                            patientDataStoreService.Rollback();
                        }
                    }
                }
            }
            finally
            {
                // Runs on every path. An exception from a step outside the inner catches, such as
                // GetSetting or ValidateAsync, still passes through here before it propagates.
                dataExchangeContext.TrackingService.Submit(dataExchangeContext);

                var summary = isDataExchangeSuccessfully ? EspDataExchangeSummary.Ok : EspDataExchangeSummary.WithErrors;
                // Passes the context's CompleteReportFilename and a fixed true along with the
                // summary for this container.
                this.MessagingContainerManagerService.SetSummary(messageContainerSourceId, summary, dataExchangeContext.CompleteReportFilename, true);

                this._logger.Info("Finished S4H data exchange.");
            }
        }

        #endregion
    }
}
