using QuareVel.JALROVEX.Model.TransducerInformation;

namespace QuareVel.JALROVEX.Model.Extensions.TransducerInformation;

/// <summary>
/// Provides extended methods for the probe information.
/// </summary>
public static class ProbeInformationExtensions
{
    /// <summary>
    /// Checks if the current instance of <see cref="IProbeInformation"/> has a valid <see cref="IProbeInformation.ProbeType"/> and <see cref="IProbeInformation.ProbeSerialNumber"/>. 
    /// </summary>
    /// <returns> Returns true if the <paramref name="probeInformation"/> has information, otherwise false.</returns>
    public static bool HasProbeInformation(this IProbeInformation probeInformation)
    {
        // Both the type and the serial number must carry a value; a type alone or a serial alone
        // still counts as no probe information.
        var result = (probeInformation is not null) && probeInformation.ProbeType.HasValue && probeInformation.ProbeSerialNumber.HasValue;
        return result;
    }
}
