using QuareVel.JALROVEX.Model.AudiologyTestInformation;

namespace QuareVel.JALROVEX.Model.Extensions.AudiologyTestInformation;

/// <summary>
/// Provides extended support for classes compatible with the <see cref="AsagTestInformationBase"/>.
/// </summary>
public static class AsagTestInformationBaseExtensions
{
    /// <summary>
    /// Gets the leak check status based on the firmware version and input.
    /// </summary>
    /// <param name="testInformationBase">The instance of <see cref="AsagTestInformationBase"/>.</param>
    /// <param name="invalue">The input value.</param>
    /// <returns>True if the leak check status is valid; otherwise, false.</returns>
    public static bool GetLeakCheckStatus(this AsagTestInformationBase testInformationBase, int? invalue)
    {
        if (invalue is not null && testInformationBase is not null && testInformationBase.FirmwareVersion is not null)
        {
            // The meaning of zero flips at this firmware version: above 8351 non-zero means valid,
            // at or below it zero means valid.
            return testInformationBase.FirmwareVersion > 8351 ? invalue != 0 : invalue == 0;
        }

        // Missing input, test information or firmware version all default to a valid status.
        return true;
    }
}
