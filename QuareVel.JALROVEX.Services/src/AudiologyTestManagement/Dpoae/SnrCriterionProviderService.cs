/*
 * Maps a DPOAE single-criterion code to a signal-to-noise threshold in dB for display.
 */
using QuareVel.JALROVEX.Services.Resources;

namespace QuareVel.JALROVEX.Services.AudiologyTestManagement.Dpoae;

internal class SnrCriterionProviderService : Contracts.AudiologyTestManagement.Dpoae.IProvideSnrCriterionService
{
    public string GetSnrCriterion(int? dpSingleCriterion)
    {
        // Code 1 gives 9 and code 2 gives 6; null, 0 or any other value falls to 12, for example
        // "12 dB".
        var criterion = dpSingleCriterion switch
        {
            1 => 9,
            2 => 6,
            _ => 12,
        };

        return $"{criterion} {StringResources.Common_dB}";
    }
}
