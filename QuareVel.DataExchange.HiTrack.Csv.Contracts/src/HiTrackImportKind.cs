namespace QuareVel.DataExchange.HiTrack.Csv.Contracts.Model;

/// <summary>
/// Defines the different kinds of data that can be imported from HiTrack.
/// This enum uses flags, allowing multiple import kinds to be combined.
/// </summary>
[Flags]
public enum HiTrackImportKind
{
    /// <summary>
    /// No import option selected.
    /// </summary>
    Empty = 0,

    /// <summary>
    /// Import pediatricians data.
    /// </summary>
    Pediatricians = 2,

    /// <summary>
    /// Import audiologists data.
    /// </summary>
    Audiologists = 4,

    /// <summary>
    /// Import screeners data.
    /// </summary>
    Screeners = 8,

    /// <summary>
    /// Import nursery types data.
    /// </summary>
    NurseryTypes = 16,

    /// <summary>
    /// Import race types data.
    /// </summary>
    RaceTypes = 32,

    /// <summary>
    /// Import hospitals data.
    /// </summary>
    Hospitals = 64,

    /// <summary>
    /// Import patients data.
    /// </summary>
    Patients = 128,

    /// <summary>
    /// Import risk factors data.
    /// </summary>
    RiskFactors = 256
}
