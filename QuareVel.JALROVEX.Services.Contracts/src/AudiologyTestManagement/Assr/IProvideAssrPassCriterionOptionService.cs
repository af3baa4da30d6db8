namespace QuareVel.JALROVEX.Services.Contracts.AudiologyTestManagement.Assr;

using System.Globalization;

/// <summary>
/// Provides an interface that gets all possible Assr pass criterion.
/// </summary>
public interface IProvideAssrPassCriterionOptionService
{
    /// <summary>
    /// Gets an enumerable containing all possible Assr pass criterion.
    /// </summary>
    /// <param name="cultureInfo">The culture to be used to retrieve the localized text.</param>
    IEnumerable<(ushort PassCriterion, string PassCriterionText)> GetAssrPassCriterionOptions(CultureInfo? cultureInfo = default);

    /// <summary>
    /// Get the sensitivity of response criterion.
    /// </summary>
    /// <param name="assrPassCriterion">The assr pass criterion.</param>
    /// <param name="cultureInfo">The culture to be used to retrieve the localized text.</param>
    string GetAssrPassCriterion(int? assrPassCriterion, CultureInfo? cultureInfo = default);
}
