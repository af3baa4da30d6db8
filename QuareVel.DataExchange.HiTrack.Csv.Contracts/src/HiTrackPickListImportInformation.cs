namespace QuareVel.DataExchange.HiTrack.Csv.Contracts.Model;

/// <summary>
/// Represents the import information for HiTrack pick lists including checksums for different import kinds.
/// </summary>
public class HiTrackPickListImportInformation
{
    /// <summary>
    /// Gets or sets the dictionary containing checksums for different import kinds.
    /// </summary>
    public Dictionary<int, string> PickListImportInformation { get; set; } = [];

    /// <summary>
    /// Gets the checksum for a specific HiTrack import kind.
    /// </summary>
    /// <param name="hiTrackImportKind">The HiTrack import kind to retrieve the checksum for.</param>
    /// <returns>The checksum as a string, or empty string if not found.</returns>
    public string GetChecksum(HiTrackImportKind hiTrackImportKind)
    {
        // A null dictionary, a missing key or a stored null all yield an empty string, so callers
        // compare against empty rather than null. The key is the enum's integer value, so a
        // combined flag value such as Pediatricians | Audiologists (6) is its own key.
        if (PickListImportInformation?.TryGetValue((int)hiTrackImportKind, out string? checksum) != true || checksum == null)
            return string.Empty;

        return checksum;
    }

    /// <summary>
    /// Sets the checksum for a specific HiTrack import kind.
    /// </summary>
    /// <param name="hiTrackImportKind">The HiTrack import kind to set the checksum for.</param>
    /// <param name="checksum">The checksum to set.</param>
    public void SetChecksum(HiTrackImportKind hiTrackImportKind, string? checksum)
    {
        // A null dictionary makes this a silent no-op; a null checksum is stored as an empty
        // string.
        if(PickListImportInformation is not null)
            PickListImportInformation[(int)hiTrackImportKind] = checksum ?? string.Empty;
    }
}
