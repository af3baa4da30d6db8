/*
 * Formats the DPOAE overall pass criterion as passed frequencies over total frequencies, or not
 * applicable when either input is null.
 */
using System;

namespace QuareVel.JALROVEX.Services.AudiologyTestManagement.Dpoae;

internal class DpoaeOverallPassCriterionProviderService : Contracts.AudiologyTestManagement.Dpoae.IProvideDpoaeOverallPassCriterionService
{
    public string GetOverallPassCriterion(int? dpoaeOverallCriterion, int? numberOfFrequencies)
    {
        if (dpoaeOverallCriterion == null ||
            numberOfFrequencies == null)
        {
            return Resources.StringResources.Common_NotApplicable;
        }

        // The criterion is subtracted from the frequency count and the result is clamped at zero.
        // For example, criterion 2 with 6 frequencies gives "4/6", and criterion 8 with 6
        // frequencies gives "0/6".
        var passedFrequencies = Math.Max(numberOfFrequencies.Value - dpoaeOverallCriterion.Value, 0);
        return $"{passedFrequencies}/{numberOfFrequencies}";
    }
}
