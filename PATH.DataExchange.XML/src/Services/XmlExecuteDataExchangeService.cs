/*
 * Runs one XML data exchange described by a stored preset: it loads the setting, then runs the
 * export and the import that the setting enables, and finishes in a finally block that records a
 * summary for the run. Each enabled step opens a transaction on its own data store under a shared
 * audit trail session. Both transactions are committed only when every enabled step reports
 * success; otherwise they are rolled back. Messages for the run are collected in a container keyed
 * by a new source ID, and the same ID is used to store the Ok or WithErrors summary.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using QuareVel;
using QuareVel.AuditTrail.Contracts.Model;
using QuareVel.Calendar.Contracts.Services;
using QuareVel.DataExchange.XML.Contracts.Model;
using QuareVel.DataExchangeManagement.Services;
using QuareVel.DataStore.Contracts.Model;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.Messaging.Contracts.Services;
using QuareVel.UserManagement.Contracts.Services;
using PATH.DataExchange.XML.Contracts.Services;
using PATH.DataExchange.XML.Contracts.Services.Export;
using PATH.DataExchange.XML.Contracts.Services.Import;
using PATH.DataExchange.XML.Model;

namespace PATH.DataExchange.XML.Services
{
    /// <summary>
    /// A service to execute a data exchange from the XML file format perspective.
    /// </summary>
    // ReSharper disable once ClassNeverInstantiated.Local
    internal class XmlExecuteDataExchangeService : IExecuteDataExchangePresetService
    {
        #region Injected services
        private readonly ILogger _logger;
        private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
        private readonly IProvideDateTimeInformation _dataDateTimeInformationService;
        private readonly IUserManagementSystemInformationService _userInformationService;
        private readonly IMessagingContainerManagerService _messagingContainerManagerService;
        private readonly IXmlConfigurationService _xmlConfigurationService;
        private readonly IXmlExportService _xmlExportService;
        private readonly IXmlImportService _xmlImportService;
        #endregion

        #region Constructor
        // ReSharper disable once MemberCanBePrivate.Global
        public XmlExecuteDataExchangeService(ILogFactoryService logFactoryService, IProvideDataStoreFactoryService dataStoreFactoryService, IProvideDateTimeInformation dataDateTimeInformationService, IUserManagementSystemInformationService userInformationService, IMessagingContainerManagerService messagingContainerManagerService, IXmlConfigurationService xmlConfigurationService, IXmlExportService xmlExportService, IXmlImportService xmlImportService)
        {
            if (logFactoryService == null) throw new ArgumentNullException(nameof(logFactoryService));
            _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
            _dataDateTimeInformationService = dataDateTimeInformationService ?? throw new ArgumentNullException(nameof(dataDateTimeInformationService));
            _userInformationService = userInformationService ?? throw new ArgumentNullException(nameof(userInformationService));
            _messagingContainerManagerService = messagingContainerManagerService ?? throw new ArgumentNullException(nameof(messagingContainerManagerService));
            _xmlConfigurationService = xmlConfigurationService ?? throw new ArgumentNullException(nameof(xmlConfigurationService));
            _xmlExportService = xmlExportService ?? throw new ArgumentNullException(nameof(xmlExportService));
            _xmlImportService = xmlImportService ?? throw new ArgumentNullException(nameof(xmlImportService));
            _logger = logFactoryService.Create(Model.Constants.LoggerName);
        }
        #endregion

        #region Public methods
        /// <summary>
        /// Runs XML data exchange.
        /// </summary>
        /// <param name="dataExchangePresetId">The exchange ID used as configuration preset ID.</param>
        /// <param name="cancellationToken">A token to allow forced cancellation of the task.</param>
        /// <returns>The process task.</returns>
        public async Task RunAsync(Guid dataExchangePresetId, CancellationToken cancellationToken)
        {
            _logger.Info("Starting XML data exchange ...");
            // Once started, even if cancelled, the data exchange process will still create a log entry summarising its execution
            // Therefore, we must set a flag to know whether or not all went well
            var sourceId = Guid.NewGuid();
            // This is declared outside the try so the catch and finally blocks can reach it. It
            // stays null if creating the container throws.
            IMessagingService<XmlDataExchangeMessageCategory> messagingService = null;
            var good = false;

            // Each store stays null unless its step is enabled, so the finally block commits or
            // rolls back only the stores that were opened.
            IProvideDataStoreService patientAndTestsDatabaseStoreService = null;
            IProvideDataStoreService configurationsDatabaseStoreService = null;
            try
            {
                messagingService = _messagingContainerManagerService.CreateMessageContainer<XmlDataExchangeMessageCategory>(sourceId);

                XmlConfigurationSetting setting = _xmlConfigurationService.GetSetting(dataExchangePresetId);
                // A missing preset returns early with good still false, so the run is summarised
                // as WithErrors and no store has been opened.
                if (setting == null)
                {
                    _logger.Info($"No XML preset found for {dataExchangePresetId}.");
                    messagingService.Add(XmlDataExchangeMessageCategory.ConfigurationMissing, ResourceFiles.XmlResources.Xml_ConfigurationMissing);
                    return;
                }

                // Both transactions share this one session, stamped with the current time and the
                // authenticated user. The user's ID and login name are null when no authentication
                // information is available.
                var auditTrailSession = new AuditTrailSession
                {
                    Id = Guid.NewGuid(),
                    Origin = AuditTrailSignatures.SessionOriginDataExchangeXmlExecution,
                    Timestamp = _dataDateTimeInformationService.Now,
                    UserId = _userInformationService.AuthenticationUserInformation?.UserId,
                    UserLoginName = _userInformationService.AuthenticationUserInformation?.UserLoginName
                };

                // Export runs before import. When both are enabled, a failed export returns before
                // the import, and the transaction already opened is rolled back in the finally
                // block.
                if (setting.IsExport)
                {
                    patientAndTestsDatabaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(Signatures.DataStorePatientAndTests);
                    patientAndTestsDatabaseStoreService.StartTransaction(auditTrailSession);

                    // Only the export receives the cancellation token. A cancellation that
                    // surfaces as an exception is handled by the catch below like any other
                    // failure.
                    var isExportGood = await _xmlExportService.Export(setting, messagingService, cancellationToken);
                    if (!isExportGood) return;
                }

                if (setting.IsImport)
                {
                    // The import opens its transaction on the configurations store, separate from
                    // the patient and tests store used by the export.
                    configurationsDatabaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(Signatures.DataStoreConfigurations);
                    configurationsDatabaseStoreService.StartTransaction(auditTrailSession);

                    // The import runs synchronously within this async method.
                    var isImportGood = _xmlImportService.Import(setting, messagingService);
                    if (!isImportGood) return;
                }
                // This line is reached only when every enabled step succeeded. A setting with
                // neither IsExport nor IsImport set also ends here and is summarised as Ok.
                good = true;
            }
            catch (Exception exception)
            {
                _logger.Error(exception, "XML data exchange failure.");
                // The null-conditional call covers a failure while creating the message container.
                // The exception is not rethrown, so RunAsync completes normally after logging it.
                messagingService?.Add(XmlDataExchangeMessageCategory.Error, exception.Message);
            }
            finally
            {
                // For example, an export that returns true followed by an import that returns
                // false gives WithErrors and rolls back both transactions.
                var summary = good ? XmlDataExchangeSummary.Ok : XmlDataExchangeSummary.WithErrors;
                if (good)
                {
                    patientAndTestsDatabaseStoreService?.Commit();
                    configurationsDatabaseStoreService?.Commit();
                }
                else
                {
                    patientAndTestsDatabaseStoreService?.Rollback();
                    configurationsDatabaseStoreService?.Rollback();
                }

                // The summary is stored for the run's source ID on early returns and after caught
                // exceptions as well as on success.
                _messagingContainerManagerService.SetSummary(sourceId, summary, null);
                _logger.Info("Finished XML data exchange.");
            }
        }
        #endregion
    }
}
