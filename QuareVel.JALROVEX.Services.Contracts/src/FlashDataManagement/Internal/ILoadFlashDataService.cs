namespace QuareVel.JALROVEX.Services.Contracts.FlashDataManagement.Internal;

using QuareVel.JALROVEX.Model.Contracts.FlashData;
using QuareVel.JALROVEX.Model.Diagnostic;

/// <summary>
/// Gets a service to load flash data.
/// </summary>
public interface ILoadFlashDataService
{
    /// <summary>
    /// Tries to load a flash data instance from raw data. Returns true on success.
    /// </summary>
    /// <param name="rawData">The raw data containing the settings and touch flash raw data any other bytes are discarded.</param>
    /// <param name="includeObsoleteData">Specifies whether the flash datasets from older firmware versions shall be also processed or not.</param>
    /// <param name="flashData">Returns the mounted flash data instance.</param>
    bool TryLoad(byte[] rawData, bool includeObsoleteData, out IFlashData? flashData);
}
