/*
 * Fans each tracking call out to a list of trackers picked from plugin configuration, so callers
 * can use one tracker interface. The list is built lazily on the first call: the options are
 * loaded, and each of four tracking flags adds a tracker when the flag is set and the type
 * resolver can supply a tracker keyed by that flag. Every public method walks that same list in
 * order, skips null entries and passes its arguments through unchanged. A tracker that throws is
 * logged and the exception rethrown, which ends the walk for that call.
 */
using PATH.DataExchange.PRISARIA.England.Contracts.Model;
using PATH.DataExchange.PRISARIA.England.Contracts.Services.Export;
using PATH.DataExchange.PRISARIA.England.Model.Configuration;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.DataExchange.PRISARIA.England;
using QuareVel.IoC.Contracts.Services;
using QuareVel.Logger.Contracts.Services;

namespace PATH.DataExchange.PRISARIA.England.Services.Export.ExportDataTracking;

/// <summary>
/// Implements the tracking interface as well as the manager interface, so the manager can stand in
/// anywhere a single tracker is expected.
/// </summary>
internal class S4HDataExchangeTrackingManager : IProvideS4HDataExchangeTrackingManagerService, ITrackS4HDataExchangeService
{
    private readonly ILogger _logger;
    private readonly ITypeResolverService _typeResolverService;
    private readonly ILoadConfigurationService<S4HDataExchangePluginOptions> _s4HDataExchangePluginOptionsLoadingService;
    /// <summary>
    /// Built on first access rather than in the constructor, so options are loaded and trackers
    /// resolved only once tracking is actually used. The default Lazy mode runs the factory once
    /// even under concurrent first calls, and it caches a factory exception, so a failed build
    /// fails every later call the same way. Options changed after the first call are not picked up.
    /// </summary>
    private readonly Lazy<List<ITrackS4HDataExchangeService>> _dataExchangeTracker;

    public S4HDataExchangeTrackingManager(
        ILogFactoryService logFactoryService,
        ITypeResolverService typeResolverService,
        ILoadConfigurationService<S4HDataExchangePluginOptions> s4HDataExchangePluginOptionsLoadingService)
    {
        // The log factory is only needed here to create the logger and is not stored, hence the
        // separate check instead of a null-coalescing assignment.
        if (logFactoryService is null)
        {
            throw new ArgumentNullException(nameof(logFactoryService));
        }

        _typeResolverService = typeResolverService ?? throw new ArgumentNullException(nameof(typeResolverService));
        _s4HDataExchangePluginOptionsLoadingService = s4HDataExchangePluginOptionsLoadingService ?? throw new ArgumentNullException(nameof(s4HDataExchangePluginOptionsLoadingService));

        _logger = logFactoryService.Create(Model.Constants.LoggerName);
        // Only the factory delegate is stored here. No configuration is read and nothing is
        // resolved until a public method first reads the Value.
        _dataExchangeTracker = new Lazy<List<ITrackS4HDataExchangeService>>(CreateConfiguredDataExchangeTracker);
    }

    /// <summary>
    /// Trackers are started in list order: AuditTrail, TestTags, Report, then MessageHub, for
    /// whichever of them were configured.
    /// </summary>
    public void Start(IS4HDataExchangeContext dataExchangeContext)
    {
        foreach (var item in _dataExchangeTracker.Value)
        {
            // The resolver may hand back null, so null entries are skipped instead of failing the
            // whole call.
            if (item is null)
            {
                continue;
            }

            try
            {
                item.Start(dataExchangeContext);
            }
            catch (Exception ex)
            {
                _logger.Error(ex, $"Failure while executing start tracking for S4H transmission.");
                // A bare throw keeps the original stack trace. Trackers later in the list are not
                // called for this context, so with AuditTrail and Report configured, a failing
                // AuditTrail leaves Report unstarted.
                throw;
            }
        }
    }

    /// <summary>
    /// Same fan-out as Start. A tracker that was started but comes before a failing one has already
    /// submitted by the time the exception surfaces.
    /// </summary>
    public void Submit(IS4HDataExchangeContext dataExchangeContext)
    {
        foreach (var item in _dataExchangeTracker.Value)
        {
            if (item is null)
            {
                continue;
            }

            try
            {
                item.Submit(dataExchangeContext);
            }
            catch (Exception ex)
            {
                _logger.Error(ex, $"Failure while submitting data tracking for S4H transmission.");
                throw;
            }
        }
    }

    /// <summary>
    /// Forwards the local patient, the local test, the S4H records and the transmission id
    /// unchanged to every configured tracker.
    /// </summary>
    public void TrackTestExportSuccessfully(IS4HDataExchangeContext dataExchangeContext, LocalExportPatientCandidate localExportPatient, AudiologyTestInformation localTest, eSPTestResults s4HTestRecords, Guid s4HTransmissionId)
    {
        foreach (var item in _dataExchangeTracker.Value)
        {
            if (item is null)
            {
                continue;
            }

            try
            {
                item.TrackTestExportSuccessfully(dataExchangeContext, localExportPatient, localTest, s4HTestRecords, s4HTransmissionId);
            }
            catch (Exception ex)
            {
                // The concrete tracker type is logged so a failure can be traced to the one
                // configuration flag that added it.
                _logger.Error(ex, $"Failure while executing data export tracker of type {item.GetType()} for successful transmission.");
                throw;
            }
        }
    }

    /// <summary>
    /// The transmission id may be null, and the optional tag type, data and checksum are forwarded
    /// as given, including their null defaults. Each tracker decides what to do with missing
    /// values.
    /// </summary>
    public void TrackTestExportFailed(IS4HDataExchangeContext dataExchangeContext, LocalExportPatientCandidate localExportPatient, AudiologyTestInformation localTest, eSPTestResults s4HTestRecords, Guid? s4HTransmissionId, string failureDescription, Guid? additionalTagDataType = null, byte[]? additionalTagData = null, Guid? additionalTagDataChecksum = null)
    {
        foreach (var item in _dataExchangeTracker.Value)
        {
            if (item is null)
            {
                continue;
            }

            try
            {
                item.TrackTestExportFailed(dataExchangeContext, localExportPatient, localTest, s4HTestRecords, s4HTransmissionId, failureDescription, additionalTagDataType, additionalTagData, additionalTagDataChecksum);
            }
            catch (Exception ex)
            {
                _logger.Error(ex, $"Failure while executing data export tracker of type {item.GetType()} for failed transmission.");
                throw;
            }
        }
    }

    /// <summary>
    /// The type parameters are only constrained to reference types. The entities pass straight
    /// through with no inspection, so each tracker must cope with the concrete types it receives.
    /// </summary>
    public void TrackImportSuccessfully<T1, T2>(IS4HDataExchangeContext dataExchangeContext, T1 s4HEntity, T2 localEntity, Model.EspDataExchangeMessageCategory messageCategory)
        where T1 : class
        where T2 : class
    {
        foreach (var item in _dataExchangeTracker.Value)
        {
            if (item is null)
            {
                continue;
            }

            try
            {
                item.TrackImportSuccessfully(dataExchangeContext, s4HEntity, localEntity, messageCategory);
            }
            catch (Exception ex)
            {
                _logger.Error(ex, $"Failure while tracking a message for data exchange tracker of type {item.GetType()}.");
                throw;
            }
        }
    }

    /// <summary>
    /// Mirrors TrackImportSuccessfully and adds a failure description. It uses the same log text,
    /// so the message category and the logged exception distinguish the two.
    /// </summary>
    public void TrackImportFailed<T1, T2>(IS4HDataExchangeContext dataExchangeContext, T1 s4HEntity, T2 localEntity, Model.EspDataExchangeMessageCategory messageCategory, string failureDescription)
        where T1 : class
        where T2 : class
    {
        foreach (var item in _dataExchangeTracker.Value)
        {
            if (item is null)
            {
                continue;
            }

            try
            {
                item.TrackImportFailed(dataExchangeContext, s4HEntity, localEntity, messageCategory, failureDescription);
            }
            catch (Exception ex)
            {
                _logger.Error(ex, $"Failure while tracking a message for data exchange tracker of type {item.GetType()}.");
                throw;
            }
        }
    }

    /// <summary>
    /// Free-text messages go to every tracker, including ones that may only care about test
    /// exports. Filtering is left to each tracker.
    /// </summary>
    public void TrackMessage(IS4HDataExchangeContext dataExchangeContext, Model.EspDataExchangeMessageCategory messageCategory, string message)
    {
        foreach (var item in _dataExchangeTracker.Value)
        {
            if (item is null)
            {
                continue;
            }

            try
            {
                item.TrackMessage(dataExchangeContext, messageCategory, message);
            }
            catch (Exception ex)
            {
                _logger.Error(ex, $"Failure while tracking a message for data exchange tracker of type {item.GetType()}.");
                throw;
            }
        }
    }

    /// <summary>
    /// The sync-all response object is handed to each tracker as is. The transmission id may be
    /// null.
    /// </summary>
    public void TrackConfigImportSucessfully(IS4HDataExchangeContext dataExchangeContext, Model.EspDataExchangeMessageCategory messageCategory, Guid? s4HTransmissionId, espSyncAllResponse s4HResponse)
    {
        foreach (var item in _dataExchangeTracker.Value)
        {
            if (item is null)
            {
                continue;
            }

            try
            {
                item.TrackConfigImportSucessfully(dataExchangeContext, messageCategory, s4HTransmissionId, s4HResponse);
            }
            catch (Exception ex)
            {
                _logger.Error(ex, $"Failure while tracking config import sucessfully for data exchange tracker of type {item.GetType()}.");
                throw;
            }
        }
    }

    /// <summary>
    /// Failure counterpart of the config import call. There is no response here, only the
    /// description.
    /// </summary>
    public void TrackConfigImportFailed(IS4HDataExchangeContext dataExchangeContext, Model.EspDataExchangeMessageCategory messageCategory, Guid? s4HTransmissionId, string failureDescription)
    {
        foreach (var item in _dataExchangeTracker.Value)
        {
            if (item is null)
            {
                continue;
            }

            try
            {
                item.TrackConfigImportFailed(dataExchangeContext, messageCategory, s4HTransmissionId, failureDescription);
            }
            catch (Exception ex)
            {
                _logger.Error(ex, $"Failure while tracking config import failed for data exchange tracker of type {item.GetType()}.");
                throw;
            }
        }
    }

    /// <summary>
    /// Runs once through the Lazy field. If no flag is set or nothing resolves, the list is empty
    /// and every public method does nothing.
    /// </summary>
    private List<ITrackS4HDataExchangeService> CreateConfiguredDataExchangeTracker()
    {
        var trackingTypes = new List<ITrackS4HDataExchangeService>();
        // Options are read once here, and this result fixes which trackers exist for the lifetime
        // of this manager.
        var configuration = _s4HDataExchangePluginOptionsLoadingService.Load();

        // Both tests are needed: a flag set in configuration with no registered tracker under that
        // key is skipped silently instead of failing resolution. For example, with AuditTrail and
        // Report set but only Report registered, the list holds just the Report tracker.
        if (configuration.ExportDataTrackingOptions.HasFlag(Model.Configuration.S4HDataTrackingOptions.AuditTrail) && _typeResolverService.IsResolvable<ITrackS4HDataExchangeService>(Model.Configuration.S4HDataTrackingOptions.AuditTrail))
        {
            var tracker = _typeResolverService.Resolve<ITrackS4HDataExchangeService>(Model.Configuration.S4HDataTrackingOptions.AuditTrail);
            trackingTypes.Add(tracker);
        }

        if (configuration.ExportDataTrackingOptions.HasFlag(Model.Configuration.S4HDataTrackingOptions.TestTags) && _typeResolverService.IsResolvable<ITrackS4HDataExchangeService>(Model.Configuration.S4HDataTrackingOptions.TestTags))
        {
            var tracker = _typeResolverService.Resolve<ITrackS4HDataExchangeService>(Model.Configuration.S4HDataTrackingOptions.TestTags);
            trackingTypes.Add(tracker);
        }

        if (configuration.ExportDataTrackingOptions.HasFlag(Model.Configuration.S4HDataTrackingOptions.Report) && _typeResolverService.IsResolvable<ITrackS4HDataExchangeService>(Model.Configuration.S4HDataTrackingOptions.Report))
        {
            var tracker = _typeResolverService.Resolve<ITrackS4HDataExchangeService>(Model.Configuration.S4HDataTrackingOptions.Report);
            trackingTypes.Add(tracker);
        }

        if (configuration.ExportDataTrackingOptions.HasFlag(Model.Configuration.S4HDataTrackingOptions.MessageHub) && _typeResolverService.IsResolvable<ITrackS4HDataExchangeService>(Model.Configuration.S4HDataTrackingOptions.MessageHub))
        {
            var tracker = _typeResolverService.Resolve<ITrackS4HDataExchangeService>(Model.Configuration.S4HDataTrackingOptions.MessageHub);
            trackingTypes.Add(tracker);
        }

        // The order of the checks above fixes the call order that every public method follows.
        return trackingTypes;
    }
}
