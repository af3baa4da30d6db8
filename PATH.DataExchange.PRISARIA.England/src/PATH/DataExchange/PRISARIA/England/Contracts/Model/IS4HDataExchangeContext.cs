using QuareVel.AuditTrail.Contracts.Model;
using QuareVel.DataExchange.Contracts.Model;
using QuareVel.DataExchange.PRISARIA.Contracts.Model;
using QuareVel.Messaging.Contracts.Services;

namespace PATH.DataExchange.PRISARIA.England.Contracts.Model;

/// <summary>
/// Data context for S4H data exchange.
/// </summary>
internal interface IS4HDataExchangeContext : IDataExchangeContext
{
    /// <summary>
    /// The plugin options.
    /// </summary>
    PATH.DataExchange.PRISARIA.England.Model.Configuration.S4HDataExchangePluginOptions PluginOptions { get; }

    /// <summary>
    /// The S4H configuation presets.
    /// </summary>
    EspConfigurationSetting S4HDataExchangePresetSettings { get; }

    /// <summary>
    /// Gets or sets the identifier for the current home site.
    /// </summary>
    Guid? HomeSiteId { get; set; }

    /// <summary>
    /// Responsible service to track exports to S4H.
    /// </summary>
    Services.Export.IProvideS4HDataExchangeTrackingManagerService TrackingService { get; }

    /// <summary>
    /// The messaging service.
    /// </summary>
    IMessagingService<PATH.DataExchange.PRISARIA.England.Model.EspDataExchangeMessageCategory> MessageService { get; }

    /// <summary>
    /// The audit trail session.
    /// </summary>
    AuditTrailSession AuditTrailSession { get; }

    /// <summary>
    /// Represents the prefix of the report file.
    /// </summary>
    string TransmissionReportFilePrefix { get; }

    /// <summary>
    /// Represents the result report file name.
    /// </summary>
    string CompleteReportFilename { get; set; }
}
