using System;

using QuareVel.AuditTrail.Contracts.Model;
using QuareVel.DataExchange.BavariaSolronor.Model.MessageHub;
using QuareVel.DataExchangeManagement.Model;
using QuareVel.DataExchange.BavariaSolronor.Contracts.Model;

using QuareVel.Messaging.Contracts.Services;

namespace QuareVel.DataExchange.BavariaSolronor.Model;

/// <summary>
/// Defines a data exchange context for solronor bavaria.
/// </summary>
public class SolronorDataExchangeContext : ISolronorDataExchangeContext, IDisposable
{
    #region Class variables

    private bool _isDisposed;

    #endregion

    #region Constructor

    /// <summary>
    /// Initializes a new instance of the <see cref="SolronorDataExchangeContext"/> class.
    /// </summary>
    /// <param name="messageService">An instance of <see cref="IMessagingService{T}"/> that is used for broadcasting.</param>
    public SolronorDataExchangeContext(IMessagingService<BavariaSolronorDataExchangeMessageCategory> messageService)
    {
        // The messaging service is the only required dependency; a null argument fails
        // construction at once.
        this.MessageService = messageService ?? throw new ArgumentNullException(nameof(messageService));

        // Every other member starts with a default instance so the context is usable before
        // configuration is applied, and no property is null unless a caller assigns null through a
        // setter.
        this.AudiTrailSession = new AuditTrailSession();
        this.DataExchangePresetSettings = new BavariaSolronorExportConfigurationSetting();
        this.DataExchangePreset = new DataExchangeConfigurationPreset();
        this.PluginOptions = new SolronorDataExchangePluginOptions();
    }

    #endregion

    #region ISolronorDataExchangeContext implementation

    /// <summary>
    /// Gets or sets the audit trail session.
    /// </summary>
    public AuditTrailSession AudiTrailSession { get; set; }

    /// <summary>
    /// Gets or sets the message broadcaster
    /// </summary>
    public IMessagingService<BavariaSolronorDataExchangeMessageCategory> MessageService { get; set; }

    /// <summary>
    /// Gets or sets the export configuration settings
    /// </summary>
    public DataExchangeConfigurationPreset DataExchangePreset { get; set; }

    /// <summary>
    /// Gets or sets the export preset settings
    /// </summary>
    public BavariaSolronorExportConfigurationSetting DataExchangePresetSettings { get; set; }

    /// <summary>
    /// Gets or sets the plugin options
    /// </summary>
    public SolronorDataExchangePluginOptions PluginOptions { get; set; }

    /// <summary>
    /// Gets or sets the the clinic number
    /// </summary>
    public int ClinicNumber { get; set; }

    #endregion

    #region IDisposable implementation

    /// <inheritdoc />
    public void Dispose()
    {
        // The context owns no resources here, so disposing only sets the flag; repeated calls are
        // harmless.
        this.Dispose(true);
        GC.SuppressFinalize(this);
    }

    private void Dispose(bool disposing)
    {
        // Guard that makes Dispose idempotent.
        if (this._isDisposed)
        {
            return;
        }

        this._isDisposed = true;
    }

    #endregion
}
