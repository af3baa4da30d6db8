using QuareVel.JALROVEX.Model.AudiologyTestInformation.TeoaeDiagnostic;

namespace QuareVel.JALROVEX.Model.Extensions.AudiologyTestInformation.TeoaeDiagnostic;

/// <summary>
/// Provides extended methods for the <see cref="TeoaeDiagnosticTestInformation"/> class.
/// </summary>
public static class TeoaeDiagnosticTestInformationExtensions
{
    /// <summary>
    /// Gets a concatenated text of passed and total criteria.
    /// </summary>
    /// <param name="teoaeDiagnosticTestInformation">The modified <see cref="TeoaeDiagnosticTestInformation"/>.</param>
    /// <returns>A concatenated text of passed and total criteria.</returns>
    public static string GetOverallCriterionText(this TeoaeDiagnosticTestInformation teoaeDiagnosticTestInformation)
    {
        if (teoaeDiagnosticTestInformation is not null)
        {
            if (teoaeDiagnosticTestInformation.OverallCriterium is not null)
            {
                // High bits hold the total and the low byte holds the passed count. Example:
                // 0x0A07 gives "7/10". The shift is arithmetic, so a negative value gives a
                // negative total.
                var overallCriteriaTotal = teoaeDiagnosticTestInformation.OverallCriterium.Value >> 8;
                // The shift left by 24 and back isolates the low byte, but it is sign-extended, so
                // low bytes 128 to 255 show as negative counts.
                var overallCriteriaPassed = teoaeDiagnosticTestInformation.OverallCriterium.Value << 24 >> 24;
                var overallCriterionText = $"{overallCriteriaPassed}/{overallCriteriaTotal}";

                return overallCriterionText;
            }
        }

        return string.Empty;
    }
}
