namespace QuareVel.DataExchange.HiTrack.Csv.Contracts.Model;

/// <summary>
/// Represents the configuration settings for HiTrack import and export operations
/// </summary>
public class HiTrackConfigurationSetting
{
    /// <summary>
    /// Gets or sets a value indicating whether import operations are enabled.
    /// </summary>
    public bool IsImport { get; set; }

    /// <summary>
    /// Gets or sets the selection index for pick list import operations.
    /// </summary>
    public int? PickListImportSelection { get; set; }

    /// <summary>
    /// Gets or sets the default site identifier.
    /// </summary>
    public Guid? DefaultSiteId { get; set; }

    /// <summary>
    /// Gets or sets the directory path where source files are imported from.
    /// </summary>
    public string? ImportDirectory { get; set; }

    /// <summary>
    /// Gets or sets the default password.
    /// </summary>
    public string? DefaultPassword { get; set; }

    /// <summary>
    /// Gets or sets the default profile identifier.
    /// </summary>
    public Guid? DefaultProfileId { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether export operations are enabled.
    /// </summary>
    public bool IsExport { get; set; }

    /// <summary>
    /// Gets or sets the export operations selection index.
    /// </summary>
    public int ExportSelection { get; set; }

    /// <summary>
    /// Gets or sets the directory path where export files are written.
    /// </summary>
    public string? ExportDirectory { get; set; }
}
