/*
 * Runs one SOLRONOR Bavaria data exchange for a given preset. It opens a message container and a
 * shared context, starts an audit-trailed transaction on the patient and tests data store, and
 * loads the plugin options and the preset configuration. It then checks the clinic number and
 * export folder and hands the filled context to the export service. Every validation failure adds
 * a categorized message to the container and returns early. On any path, the finally block chooses
 * commit or rollback and records a summary, so a failed check or an exception ends as an Error
 * summary with rolled-back data.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

using QuareVel.AuditTrail.Contracts.Model;
using QuareVel.Calendar.Contracts.Services;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.DataExchange.BavariaSolronor.Contracts.Model;
using QuareVel.DataExchange.BavariaSolronor.Contracts.Services;
using QuareVel.DataExchange.BavariaSolronor.Model;
using QuareVel.DataExchange.BavariaSolronor.Model.MessageHub;
using QuareVel.DataExchange.Contracts.Services;
using QuareVel.DataExchangeManagement.Services;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.FileSystem.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.Messaging.Contracts.Services;
using QuareVel.UserManagement.Contracts.Services;

#pragma warning disable CS8618

namespace QuareVel.DataExchange.BavariaSolronor.Services
{
   /// <summary>
   ///    SOLRONOR Bavaria data exchange service.
   /// </summary>
   internal class BavariaSolronorDataExchangePresetService : IExecuteDataExchangePresetService
   {
      #region methods

      /// <inheritdoc />
      public async Task RunAsync(Guid dataExchangePresetId, CancellationToken cancellationToken)
      {
         _logger.Info("Starting data exchange SOLRONOR Bavaria ...");
         
         // Defaults to Ok with no data, but this value only reaches the summary when the export
         // ran and succeeded; on an early return or exception the summary is forced to Error in
         // the finally block and the data stays null.
         var exportSummary = (summary: BavariaSolronorDataExchangeSummary.Ok, summaryData: (BavariaSolronorDataExchangeSummaryData?)null);
         IProvideDataStoreService? patientAndTestsDatabaseStoreService = null;
         // The same id creates the container here and addresses it again when the summary is set
         // in the finally block, so both calls must use this value.
         var messageContainerSourceId = Guid.NewGuid();
         // Stays false on every early return, so the finally block rolls back and reports Error
         // unless the export itself completed without an Error summary.
         var good = false;

         // Messages added through the context's MessageService during validation and export land
         // in this container.
         var messagingService =
            _messagingContainerManagerService.CreateMessageContainer<BavariaSolronorDataExchangeMessageCategory>(
               messageContainerSourceId);

         using SolronorDataExchangeContext solronorDataDataExchangeContext = new(messagingService);

         try
         {
            // User name and id are null when no authenticated user information is available; the
            // timestamp comes from the injected date-time service.
            var auditTrailSession = new AuditTrailSession
                                    {
                                       Id = Guid.NewGuid(),
                                       Origin = AuditTrailSignatures.SessionOriginDataExchangeBavariaSolronorExecution,
                                       Timestamp = _dataDateTimeInformationService.Now,
                                       UserLoginName = _userInformationService.AuthenticationUserInformation
                                          ?.UserLoginName,
                                       UserId = _userInformationService.AuthenticationUserInformation?.UserId
                                    };

            solronorDataDataExchangeContext.AudiTrailSession = auditTrailSession;
            // Assigned before any check so the catch and finally blocks can roll back; it is null
            // there only if an exception occurs before this assignment, hence the null-conditional
            // calls.
            patientAndTestsDatabaseStoreService =
               _dataStoreFactoryService.Get<IProvideDataStoreService>(Signatures.DataStorePatientAndTests);
            // The transaction is opened before the configuration checks, so even a missing preset
            // leaves a transaction that the finally block rolls back.
            patientAndTestsDatabaseStoreService.StartTransaction(auditTrailSession);

            solronorDataDataExchangeContext.PluginOptions = _loadSolronorPluginConfigurationService.Load();

            // Returns the preset together with its typed settings; a null settings object means
            // nothing usable was found for this id.
            var (preset, solronorDataExchangeConfiguration) =
               _dataExchangeConfigurationLoadService.Load<BavariaSolronorExportConfigurationSetting>(dataExchangePresetId);

            if (solronorDataExchangeConfiguration is null)
            {
               _logger.Info($"No SOLRONOR Bavaria preset configuration found for \"{dataExchangePresetId}\".");
               solronorDataDataExchangeContext.MessageService.Add(
                  BavariaSolronorDataExchangeMessageCategory.ConfigurationMissing,
                  "The SOLRONOR Bavaria configuration isn't available. Please check your configuration.");

               return;
            }

            solronorDataDataExchangeContext.DataExchangePreset = preset;
            solronorDataDataExchangeContext.DataExchangePresetSettings = solronorDataExchangeConfiguration;

            // The clinic number is stored as text and must parse as an int, e.g. "42" becomes 42,
            // while an empty value or "12a" stops the run with the raw value as the message text.
            if (string.IsNullOrEmpty(solronorDataDataExchangeContext.DataExchangePresetSettings.ClinicNumber) ||
                !int.TryParse(solronorDataDataExchangeContext.DataExchangePresetSettings.ClinicNumber, out var clinicNumber))
            {
               solronorDataDataExchangeContext.MessageService.Add(BavariaSolronorDataExchangeMessageCategory.ClinicNumberInvalid,
                                                             solronorDataDataExchangeContext.DataExchangePresetSettings
                                                                .ClinicNumber);

               return;
            }

            solronorDataDataExchangeContext.ClinicNumber = clinicNumber;

            // Blank or invalid folder names are rejected before the existence check, so
            // DoesFolderExist only sees a name that passed IsDirectoryNameValid.
            if (string.IsNullOrWhiteSpace(solronorDataDataExchangeContext.DataExchangePresetSettings.ExportDirectory) ||
                !_fileSystemOperationsService.IsDirectoryNameValid(solronorDataDataExchangeContext
                                                                      .DataExchangePresetSettings.ExportDirectory))
            {
               solronorDataDataExchangeContext.MessageService.Add(
                  BavariaSolronorDataExchangeMessageCategory.OutputFolderNameInvalid,
                  "Folder: \"" + solronorDataDataExchangeContext.DataExchangePresetSettings.ExportDirectory + "\"");
               return;
            }

            if (!_fileSystemOperationsService.DoesFolderExist(solronorDataDataExchangeContext.DataExchangePresetSettings
                                                                 .ExportDirectory))
            {
               // Unlike the other validation failures, a missing folder is also written to the log
               // at error level.
               _logger.Error("Export configuraion folder \"" + solronorDataDataExchangeContext.DataExchangePresetSettings
                                                                  .ExportDirectory + "\" for SOLRONOR Bavaria doesn't exist");
               solronorDataDataExchangeContext.MessageService.Add(
                  BavariaSolronorDataExchangeMessageCategory.OutputFolderNotExist,
                  "Folder: \"" + solronorDataDataExchangeContext.DataExchangePresetSettings.ExportDirectory + "\"");

               return;
            }

            // Runs only after every check above has passed, with the context carrying the audit
            // session, plugin options, preset, settings and parsed clinic number.
            exportSummary = await _bavariaSolronorDataExportService.ExportAsync(solronorDataDataExchangeContext,
                                                                           cancellationToken);
            // Any summary other than Error counts as success and leads to a commit.
            good = exportSummary.summary is not BavariaSolronorDataExchangeSummary.Error;
         }
         catch (Exception e)
         {
            // Exceptions from any step, including the export, are logged and also added to the
            // message container with their message text, so the run's messages show the failure.
            _logger.Error(e, "SOLRONOR Bavaria data exchange failure.");
            good = false;
            solronorDataDataExchangeContext.MessageService.Add(
               BavariaSolronorDataExchangeMessageCategory.GeneralFailureWhileExportingData, e.Message);
            patientAndTestsDatabaseStoreService?.Rollback();
         }
         finally
         {
            // good can only be true after the export call, by which point the store service has
            // been obtained, so Commit is reached on an assigned instance.
            if (good)
            {
               patientAndTestsDatabaseStoreService.Commit();
            }
            else
            {
               patientAndTestsDatabaseStoreService?.Rollback();
            }

            // Early returns and exceptions both leave good false, so they report Error even though
            // exportSummary may still hold its Ok default.
            var summary = good ? exportSummary.summary : BavariaSolronorDataExchangeSummary.Error;
         
            _messagingContainerManagerService.SetSummary(messageContainerSourceId, summary, exportSummary.summaryData);

            _logger.Info("Finished SOLRONOR Bavaria data exchange.");
         }
      }

      #endregion

      #region construction and destruction

      /// <summary>
      ///    Constructor.
      /// </summary>
      /// <param name="logFactoryService">
      ///    Log factory service instance.
      /// </param>
      /// <param name="dataStoreFactoryService">
      ///    The data store factory service.
      /// </param>
      /// <param name="bavariaSolronorDataExportService">
      ///    Data export instance.
      /// </param>
      /// <param name="dataExchangeConfigurationLoadService">
      ///    Load the configuration service.
      /// </param>
      /// <param name="userInformationService">
      ///    Provide user information.
      /// </param>
      /// <param name="dataDateTimeInformationService">
      ///    Provides information on date and time
      /// </param>
      /// <param name="fileSystemOperationsService">
      ///    File system operations service.
      /// </param>
      /// <param name="loadSolronorPluginConfigurationService">
      ///    Load the plugin configuraiton.
      /// </param>
      /// <param name="messagingContainerManagerService">
      ///    Manager for creating message containers.
      /// </param>
      public BavariaSolronorDataExchangePresetService(
         ILogFactoryService logFactoryService,
         IProvideDataStoreFactoryService dataStoreFactoryService,
         IExportBavariaSolronorDataService bavariaSolronorDataExportService,
         ILoadDataExchangeConfigurationService dataExchangeConfigurationLoadService,
         IUserManagementSystemInformationService userInformationService,
         IProvideDateTimeInformation dataDateTimeInformationService,
         IProvideFileSystemOperationsService fileSystemOperationsService, 
         ILoadConfigurationService<SolronorDataExchangePluginOptions> loadSolronorPluginConfigurationService, 
         IMessagingContainerManagerService messagingContainerManagerService)
      {
         // The factory is checked but not stored; it is only used at the end of the constructor to
         // create the logger.
         if (logFactoryService == null)
         {
            throw new ArgumentNullException(nameof(logFactoryService));
         }

         _dataStoreFactoryService = dataStoreFactoryService ??
                                    throw new ArgumentNullException(nameof(dataStoreFactoryService));
         _bavariaSolronorDataExportService = bavariaSolronorDataExportService ??
                                             throw new ArgumentNullException(nameof(bavariaSolronorDataExportService));
         _dataExchangeConfigurationLoadService = dataExchangeConfigurationLoadService ??
                                             throw new ArgumentNullException(
                                                nameof(dataExchangeConfigurationLoadService));

         _userInformationService =
            userInformationService ?? throw new ArgumentNullException(nameof(userInformationService));
         _dataDateTimeInformationService = dataDateTimeInformationService ??
                                           throw new ArgumentNullException(
                                              nameof(dataDateTimeInformationService));
         _fileSystemOperationsService =
            fileSystemOperationsService ?? throw new ArgumentNullException(nameof(fileSystemOperationsService));

         _loadSolronorPluginConfigurationService =
            loadSolronorPluginConfigurationService ?? throw new ArgumentNullException(nameof(loadSolronorPluginConfigurationService));
         
         _messagingContainerManagerService = messagingContainerManagerService ?? throw new ArgumentNullException(nameof(messagingContainerManagerService));

         // The logger is created last, under the name held in Constants.LoggerName.
         _logger = logFactoryService.Create(Constants.LoggerName);
      }

      #endregion

      #region member variables

      /// <summary>
      /// Created from the log factory in the constructor rather than injected directly.
      /// </summary>
      private readonly ILogger _logger;
      /// <summary>
      /// Supplies the patient and tests data store whose transaction wraps each run.
      /// </summary>
      private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
      private readonly IExportBavariaSolronorDataService _bavariaSolronorDataExportService;
      private readonly ILoadDataExchangeConfigurationService _dataExchangeConfigurationLoadService;
      private readonly IUserManagementSystemInformationService _userInformationService;
      private readonly IProvideDateTimeInformation _dataDateTimeInformationService;
      private readonly IProvideFileSystemOperationsService _fileSystemOperationsService;
      /// <summary>
      /// Creates the per-run message container and later receives its final summary.
      /// </summary>
      private readonly IMessagingContainerManagerService _messagingContainerManagerService;
      /// <summary>
      /// Loads plugin-wide options into the context on every run, separately from the
      /// preset-specific settings.
      /// </summary>
      private readonly ILoadConfigurationService<SolronorDataExchangePluginOptions> _loadSolronorPluginConfigurationService;

      #endregion
   }
}
