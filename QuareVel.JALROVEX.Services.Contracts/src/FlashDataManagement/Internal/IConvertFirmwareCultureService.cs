namespace QuareVel.JALROVEX.Services.Contracts.FlashDataManagement.Internal;

using Model.Contracts.FlashData;
using Model.FlashData;

/// <summary>
/// Provides an interface providing a service to convert between platform culture names and firmware culture codes.
/// </summary>
public interface IConvertFirmwareCultureService
{
    /// <summary>
    /// Converts the provided language iso codes to culture codes compatible with the firmware culture configuration field.
    /// </summary>
    /// <param name="cultureNames">The culture names to convert.</param>
    ushort[] GetFirmwareCultureCodes(IEnumerable<string> cultureNames);

    /// <summary>
    /// Converts the firmware culture code to the platform one.
    /// </summary>
    /// <param name="firmwareCultureCode">The firmware culture code.</param>
    string GetCultureCode(string firmwareCultureCode);
}
