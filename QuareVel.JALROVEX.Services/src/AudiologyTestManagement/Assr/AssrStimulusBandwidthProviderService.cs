/*
 * Turns an ASSR mode value into a localized stimulus bandwidth name by reading two bits of the
 * mode.
 */
using QuareVel.JALROVEX.Services.Contracts.AudiologyTestManagement.Assr;
using QuareVel.JALROVEX.Services.Resources;

namespace QuareVel.JALROVEX.Services.AudiologyTestManagement.Assr;

/// <summary>
/// Service that provides the value for the ASSR stimulus band width.
/// </summary>
internal class AssrStimulusBandWidthProviderService : IProvideAssrStimulusBandWidthService
{
    /// <inheritdoc cref="IProvideAssrStimulusBandWidthService"/>
    public string GetAssrStimulusBandWidth(int? assrMode)
    {
        // A null mode returns here before any masking happens.
        if (!assrMode.HasValue)
            return StringResources.Common_NotApplicable;

        // Only bits 1 and 2 are kept, and all other bits are ignored. A mode of 7 (0b0111) masks
        // to 6 and gives broadband, while a mode of 9 (0b1001) masks to 0 and gives half octave.
        switch (assrMode & 0b0110)
        {
            case 0: return StringResources.Common_half_octave;
            case 2: return StringResources.Common_octave;
            case 4: return StringResources.Common_3_band;
            case 6: return StringResources.Common_Broadband;
            default: return StringResources.Common_half_octave;
        }
    }
}
