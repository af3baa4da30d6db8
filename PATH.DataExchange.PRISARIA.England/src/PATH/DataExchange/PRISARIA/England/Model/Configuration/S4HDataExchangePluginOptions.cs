namespace PATH.DataExchange.PRISARIA.England.Model.Configuration;

//
// Available at application level by reading the appsettings.<environmentName>.json file using the IOptions<T> service.
//

/// <summary>
/// Represents DataExchange-plugin options.
/// </summary>
public class S4HDataExchangePluginOptions
{
    /// <summary>
    /// Enables storing every PRISARIA message locally. 
    /// Especially useful for debugging, populating PRISARIA-Onebrowser and testing.
    /// </summary>
    public bool StoreMessagesLocally { get; set; }

    /// <summary>
    /// Specifies the full qualified file path to a local config file. If this option is not null, a local config file instead of the regular 
    /// sync-all message is requested from a PRISARIA webservice.
    /// </summary>
    public string LoadConfigFromFile { get; set; }
    /// <summary>
    /// Enables SSL certificate checks to make sure that the S4H/PRISARIA server certificate is valid, public (not self-generated), matches the configured URL etc.
    /// </summary>
    public bool ValidateCertificate { get; set; }

    /// <summary>
    /// Enables AuditTrail and/or local storage export tracking with these flags.
    /// </summary>
    public S4HDataTrackingOptions ExportDataTrackingOptions { get; set; }

    //
    // EspSettings
    //

    /// <summary>
    /// This value is non-editable and corresponds to the known tablet-brand of the operating tablet.
    /// Will be overridden by the first successful sync-all message.
    /// </summary>
    public string ManufacturerId { get; set; }

    /// <remarks>
    /// Sets up default options.
    /// </remarks>
    public S4HDataExchangePluginOptions()
    {
        // Defaults: messages are not stored locally, and server certificates are validated.
        this.StoreMessagesLocally = false;
        // Null means the configuration is requested through the sync-all message instead of read
        // from a file.
        this.LoadConfigFromFile = null;
        this.ValidateCertificate = true;
        // Enables all four tracking channels by default. Assigning this property replaces the
        // whole combination, so a value that lists only some flags turns the others off.
        this.ExportDataTrackingOptions = S4HDataTrackingOptions.AuditTrail | S4HDataTrackingOptions.TestTags | S4HDataTrackingOptions.MessageHub | S4HDataTrackingOptions.Report;
        this.ManufacturerId = null;
    }
}
