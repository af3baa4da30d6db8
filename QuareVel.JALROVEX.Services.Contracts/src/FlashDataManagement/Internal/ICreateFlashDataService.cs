namespace QuareVel.JALROVEX.Services.Contracts.FlashDataManagement.Internal;

using QuareVel.JALROVEX.Model.Contracts.FlashData;

/// <summary>
/// Gets a service to create flash data according to different sources.
/// </summary>
public interface ICreateFlashDataService
{
    /// <summary>
    /// Creates an empty <see cref="IFlashData" />.
    /// </summary>
    IFlashData CreateEmptyFlashData();

    /// <summary>
    /// Tries to create a valid <see cref="IFlashData" /> instance from raw data.
    /// </summary>
    /// <param name="rawData">The raw data containing the settings and touch flash raw data any other bytes are discarded.</param>
    IFlashData Create(byte[] rawData);
}
