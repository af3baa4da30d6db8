/*
 * Runs one HiTrack data-exchange preset from start to end. It loads the preset's configuration and
 * runs the export if it is enabled. It then runs the import if that is enabled and the export did
 * not fail. Messages go into a message container created under a new source id; the export service
 * gets the messaging service itself, while the import service gets only that source id. The
 * finally block always sets the container's summary to Ok or WithErrors with a data reload
 * recommended, so a missing preset or a thrown exception also ends as WithErrors.
 */
using QuareVel.DataExchange.HiTrack.Csv.Contracts.Model;
using QuareVel.DataExchange.HiTrack.Csv.Contracts.Services.Export;
using QuareVel.DataExchange.HiTrack.Csv.Contracts.Services.Import;
using QuareVel.DataExchange.HiTrack.Csv.Extensions;
using QuareVel.DataExchange.HiTrack.Csv.Model;
using QuareVel.DataExchange.HiTrack.Csv.ResourceFiles;
using QuareVel.DataExchangeManagement.Model;
using QuareVel.DataExchangeManagement.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.Messaging.Contracts.Services;
using System;
using System.Threading;
using System.Threading.Tasks;
using Model = QuareVel.DataExchange.HiTrack.Csv.Model;
using Resources = QuareVel.DataExchange.HiTrack.Csv.ResourceFiles.Resources;

namespace QuareVel.DataExchange.HiTrack.Csv.Services
{
    public class HiTrackExecuteDataExchangeService : IExecuteDataExchangePresetService
    {
        private readonly ILogger _logger;
        private readonly IMessagingContainerManagerService _messagingContainerManagerService;
        private readonly ILoadDataExchangeConfigurationService _hiTrackConfigurationService;
        private readonly IHiTrackExportService _hiTrackExportService;
        private readonly IHiTrackImportService _hiTrackImportService;

        /// <summary>
        /// Throws ArgumentNullException for any null dependency. Only the logger created from the
        /// factory is kept, not the factory itself.
        /// </summary>
        public HiTrackExecuteDataExchangeService(
            ILogFactoryService logFactoryService,
            IMessagingContainerManagerService messagingContainerManagerService,
            ILoadDataExchangeConfigurationService loadHiTrackConfigurationService,
            IHiTrackExportService hiTrackExportService,
            IHiTrackImportService hiTrackImportService
        )
        {
            if (logFactoryService == null) throw new ArgumentNullException(nameof(logFactoryService));
            _messagingContainerManagerService = messagingContainerManagerService ?? throw new ArgumentNullException(nameof(messagingContainerManagerService));
            _hiTrackConfigurationService = loadHiTrackConfigurationService ?? throw new ArgumentNullException(nameof(loadHiTrackConfigurationService));
            _hiTrackExportService = hiTrackExportService ?? throw new ArgumentNullException(nameof(hiTrackExportService));
            _hiTrackImportService = hiTrackImportService ?? throw new ArgumentNullException(nameof(hiTrackImportService));
            _logger = logFactoryService.Create(Model.Constants.LoggerName);
        }

        public async Task RunAsync(Guid dataExchangePresetId, CancellationToken cancellationToken)
        {
            _logger.Info("Starting HiTrack data exchange ...");

            // Nullable because creating the container can throw. In that case the catch block adds
            // no message, though the summary is still set.
            IMessagingService<HiTrackDataExchangeMessageCategory>? messagingService = null;
            // A new id for every run. The same id ties together the created container, the import
            // service's messages and the summary set in the finally block.
            Guid messageContainerSourceId = Guid.NewGuid();
            // Becomes true only when the try block reaches its last assignment. An early return or
            // an exception leaves it false, so the summary is WithErrors.
            bool good = false;

            try
            {
                messagingService = _messagingContainerManagerService.CreateMessageContainer<HiTrackDataExchangeMessageCategory>(messageContainerSourceId);

                (DataExchangeConfigurationPreset? Preset, HiTrackConfigurationSetting? Setting) presetDataExchange = _hiTrackConfigurationService.Load<HiTrackConfigurationSetting>(dataExchangePresetId);
                // If either the preset or its setting is missing, a ConfigurationMissing message
                // is added and the method returns. The finally block still runs and records
                // WithErrors.
                if (presetDataExchange.Preset == null || presetDataExchange.Setting == null)
                {
                    _logger.Info($"No HiTrack preset found for {dataExchangePresetId}.");
                    messagingService.Add(HiTrackDataExchangeMessageCategory.ConfigurationMissing, Resources.HiTrack_ConfigurationMissing);
                    return;
                }

                HiTrackConfigurationSetting setting = presetDataExchange.Setting;
                // Stays false when export is disabled, but in that case the flag below ignores it.
                bool exportGood = false;
                if (setting.IsExport)
                {
                    exportGood = await _hiTrackExportService.ExportAsync(setting, messagingService, cancellationToken);
                }

                // True when export is disabled, or when it is enabled and succeeded. Example:
                // IsExport true and the export returns false gives false, which blocks the import
                // below.
                bool isExportGoodOrNotApplicable = (setting.IsExport & exportGood) || !setting.IsExport;

                bool importGood = false;
                if (setting.IsImport)
                {
                    if (isExportGoodOrNotApplicable)
                    {
                        // skipAlreadyImportedFiles is false, so a run started by hand imports every
                        // file again; only a WithErrors import summary counts as failure here.
                        var importResult = await _hiTrackImportService.ImportAsync(setting, messageContainerSourceId, skipAlreadyImportedFiles: false, cancellationToken);
                        importGood = importResult.Summary != HiTrackDataExchangeSummary.WithErrors;
                    }
                    else
                    {
                        _logger.Info("Skipping HiTrack import because of export failures.");
                        messagingService.Add(HiTrackDataExchangeMessageCategory.ImportSkipped, Resources.HiTrack_SkippingImport);
                    }
                }

                // Same rule for the import. Example: export disabled and the import summary is
                // WithErrors gives importGood false, this flag false, and an overall WithErrors.
                bool isImportGoodOrNotApplicable = (setting.IsImport & importGood) || !setting.IsImport;
                good = isExportGoodOrNotApplicable && isImportGoodOrNotApplicable;
            }
            catch (Exception e)
            {
                _logger.Error(e, "HiTrack data exchange failure.");
                // The exception is logged and its message is added to the container if one exists.
                // It is not rethrown, so callers see the task complete normally.
                messagingService?.Add(HiTrackDataExchangeMessageCategory.Error, e.Message);
            }
            finally
            {
                // Chosen here so that every exit path, including the early return and the catch,
                // records a summary for this run's container.
                HiTrackDataExchangeSummary summary = good ? HiTrackDataExchangeSummary.Ok : HiTrackDataExchangeSummary.WithErrors;
                _messagingContainerManagerService.SetSummary(messageContainerSourceId, summary, reloadDataRecommended: true);
                _logger.Info("Finished HiTrack data exchange.");
            }
        }
    }
}
