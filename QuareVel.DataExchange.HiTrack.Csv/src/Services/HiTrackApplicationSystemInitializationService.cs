/*
 * Runs HiTrack CSV imports when a tracking system is prepared for use, but only for the HiTrack
 * tracking system and only when the current user may execute data exchange. Every stored HiTrack
 * CSV configuration marked for import is imported in turn, each into its own newly created message
 * container, and the import's result and summary data are attached to that container. The first
 * import that throws is logged and given an error summary, and processing stops with false,
 * leaving the remaining configurations unimported.
 */
using System;
using System.Linq;
using QuareVel.DataExchange.HiTrack.Csv.Contracts.Model;
using QuareVel.DataExchange.HiTrack.Csv.Contracts.Services.Import;
using QuareVel.DataExchange.HiTrack.Csv.Model;
using QuareVel.DataExchangeManagement.Model;
using QuareVel.DataExchangeManagement.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.Messaging.Contracts.Services;
using QuareVel.ProfileManagement.Contracts.Services.AccessPermissions;
using QuareVel.TrackingManagement.Contracts;

namespace QuareVel.DataExchange.HiTrack.Csv.Services
{
    internal class HiTrackApplicationSystemInitializationService : IPrepareTrackingSystemUsageService
    {
        private readonly Logger.Contracts.Services.ILogger _logger;
        private readonly ILoadDataExchangeConfigurationService _loadDataExchangeConfigurationService;
        private readonly IHiTrackImportService _hiTrackImportService;
        private readonly IVerifyAccessPermissionService _verifyAccessPermissionService;
        private readonly IMessagingContainerManagerService _containerManagerService;

        /// <summary>
        /// The log factory is only used here to create the logger and is not stored, which is why
        /// it is checked separately from the fields below.
        /// </summary>
        public HiTrackApplicationSystemInitializationService(ILogFactoryService logFactoryService, ILoadDataExchangeConfigurationService loadDataExchangeConfigurationService, IHiTrackImportService hiTrackImportService, IVerifyAccessPermissionService verifyAccessPermissionService, IMessagingContainerManagerService containerManagerService)
        {
            if(logFactoryService == null)
            {
                throw new ArgumentNullException(nameof(logFactoryService));
            }

            _loadDataExchangeConfigurationService = loadDataExchangeConfigurationService ?? throw new ArgumentNullException(nameof(loadDataExchangeConfigurationService));
            _hiTrackImportService = hiTrackImportService ?? throw new ArgumentNullException(nameof(hiTrackImportService));
            _verifyAccessPermissionService = verifyAccessPermissionService ?? throw new ArgumentNullException(nameof(verifyAccessPermissionService));
            _containerManagerService = containerManagerService ?? throw new ArgumentNullException(nameof(containerManagerService));

            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        public bool TryPostPrepare(Guid trackingSystemId)
        {
            if(trackingSystemId != Signatures.TrackingSystemHiTrack)
            {
                // Other tracking systems need no HiTrack preparation and count as success.
                return true;
            }

            // Without the permission nothing is imported, and the method still returns true.
            if(_verifyAccessPermissionService.HasPermission(DataExchangePermissions.ExecuteDataExchange))
            {
                // Each entry pairs a preset (Item1) with its setting (Item2); the filter drops
                // entries with a null setting, which makes the Item2! uses below valid.
                var validSettings = _loadDataExchangeConfigurationService
                    .LoadByType<HiTrackConfigurationSetting>(Signatures.DataExchangeHiTrackCsv)
                    .Where(static c => c.Item2?.IsImport ?? false)
                    .ToList();

                if (validSettings.Any())
                {
                    foreach (var configurationSetting in validSettings)
                    {
                        // A fresh id per configuration keeps each import's messages and summary
                        // apart from the others.
                        var containerId = Guid.NewGuid();
                        // The container is created before the try so that the catch block can
                        // still attach an error summary to it.
                        _containerManagerService.CreateMessageContainer<HiTrackDataExchangeMessageCategory>(containerId);
                        
                        try
                        {
                            // Item1 of the result is the summary status passed to SetSummary, and
                            // Item2 is the detailed import summary data.
                            var importResult = _hiTrackImportService.Import(configurationSetting.Item2!, containerId, true);

                            var importSummaryData = new HiTrackDataExchangeSummaryData
                            {
                                Preset = configurationSetting.Item1,
                                HiTrackConfigurationSetting = configurationSetting.Item2!,
                                ImportSummaryData = importResult.Item2,
                            };

                            _containerManagerService.SetSummary(containerId, importResult.Item1, importSummaryData);
                        }
                        catch(Exception ex)
                        {
                            _logger.Error(ex, "Failure while executing HiTrack import.");
                            _containerManagerService.SetSummary(containerId, HiTrackDataExchangeSummary.WithErrors, ex);

                            // Configurations already processed keep their summaries; the ones
                            // after the failing configuration are not imported.
                            return false;
                        }
                    }
                }
            }

            return true;
        }
    }
}
