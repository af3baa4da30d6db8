/*
 * Holds the shared state that one S4H data exchange run passes between services: plugin options,
 * presets, home site, tracking and messaging services, audit session and report file names. The
 * constructor requires the tracking and messaging services and gives options and presets fresh
 * default instances, so those four start non-null. The home site, audit session and report names
 * start null until a caller sets them.
 */
using PATH.DataExchange.PRISARIA.England.Contracts.Model;
using QuareVel.AuditTrail.Contracts.Model;
using QuareVel.DataExchange.Contracts.Services;

namespace PATH.DataExchange.PRISARIA.England.Model;

internal class S4HDataExchangeContext : IS4HDataExchangeContext
{
    public Configuration.S4HDataExchangePluginOptions PluginOptions { get; set; }
    public  QuareVel.DataExchange.PRISARIA.Contracts.Model.EspConfigurationSetting S4HDataExchangePresetSettings { get; set; }
    public  Contracts.Services.Export.IProvideS4HDataExchangeTrackingManagerService TrackingService { get; set; }
    public  QuareVel.Messaging.Contracts.Services.IMessagingService<EspDataExchangeMessageCategory> MessageService { get; set; }
    public  AuditTrailSession AuditTrailSession { get; set; }
    public Guid? HomeSiteId { get; set; }
    public string TransmissionReportFilePrefix { get; set; }
    public string CompleteReportFilename { get; set; }

    private bool _isDisposed;

    public S4HDataExchangeContext(Contracts.Services.Export.IProvideS4HDataExchangeTrackingManagerService dataExchangeTrackingService,
                                  QuareVel.Messaging.Contracts.Services.IMessagingService<EspDataExchangeMessageCategory> messageService)
    {
        // Both services are checked before any property is assigned, so a null argument throws
        // before anything is stored.
        if(dataExchangeTrackingService == null)
            throw new ArgumentNullException(nameof(dataExchangeTrackingService));
        if(messageService == null)
            throw new ArgumentNullException(nameof(messageService));

        this.TrackingService = dataExchangeTrackingService;
        this.MessageService = messageService;
        this.S4HDataExchangePresetSettings = new QuareVel.DataExchange.PRISARIA.Contracts.Model.EspConfigurationSetting();
        // Until a caller replaces this object, the defaults apply: messages are not stored locally
        // and server certificates are validated.
        this.PluginOptions = new Configuration.S4HDataExchangePluginOptions();
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Only sets the flag, and a second call returns at once, so calling Dispose more than once
    /// changes nothing.
    /// </summary>
    private void Dispose(bool disposing)
    {
        if(_isDisposed)
            return;
        _isDisposed = true;
    }
}
