namespace QuareVel.DataExchange.BavariaSolronor.Model;

/// <summary>
/// Holds all the solronor data exchange plugin options
/// </summary>
public class SolronorDataExchangePluginOptions
{
    #region Costructor

    /// <summary>
    /// Initializes a new instance of the <see cref="SolronorDataExchangePluginOptions"/> class.
    /// </summary>
    public SolronorDataExchangePluginOptions()
    {
        // Hashing of the export file is off by default.
        this.ComputeHashForExportFile = false;
        // The screening missed period is applied by default, so exports respect the maximum
        // allowed delay for screenings unless switched off.
        this.UseScreeningMissedPeriod = true;
    }

    #endregion

    #region Properties

    /// <summary>
    /// Gets or sets a value indicating whether an md5 hash should be computed.
    /// </summary>
    public bool ComputeHashForExportFile { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether exports should use the screening missed period. If set to true, export takes into consideration the maximal time delay screenings are allowed to happen.
    /// </summary>
    public bool UseScreeningMissedPeriod { get; set; }
    #endregion
}
