namespace QuareVel.JALROVEX.Services.Contracts.Diagnostic;

/// <summary>
/// Gets a service for dumping flash data.
/// </summary>
public interface IDumpFlashDataService
{
    /// <summary>
    /// Dump the raw data of the touch-flash or the settings-flash of the device to the file system.
    /// </summary>
    /// <param name="rawData">The raw flash data of the device.</param>
    /// <param name="contentDescription">The kind of the provided raw data.</param>
    void Dump(byte[] rawData, string contentDescription);
}
