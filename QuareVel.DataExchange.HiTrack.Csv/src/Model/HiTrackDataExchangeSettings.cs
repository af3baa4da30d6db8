namespace QuareVel.DataExchange.HiTrack.Csv.Model;

/// <summary>
/// The exchange's settings in the application's configuration file (section
/// "HiTrackDataExchangeSettings"); a missing section gives the defaults.
/// </summary>
public class HiTrackDataExchangeSettings
{
    /// <summary>
    /// Gets or sets the name of the export file; an empty name gives "AL2HT.txt".
    /// </summary>
    public string? ExportFileName { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether medical record numbers are exported as formatted by
    /// the configured medical record number type.
    /// </summary>
    public bool ExportFormattedMedicalRecordNumber { get; set; }
}
