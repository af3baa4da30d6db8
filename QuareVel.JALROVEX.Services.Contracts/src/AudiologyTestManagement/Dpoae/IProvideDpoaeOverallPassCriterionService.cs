namespace QuareVel.JALROVEX.Services.Contracts.AudiologyTestManagement.Dpoae;

/// <summary>
/// Provides an interface providing information about the overall pass criterion.
/// </summary>
public interface IProvideDpoaeOverallPassCriterionService
{
    /// <summary>
    /// Gets the localized overall pass criterion.
    /// </summary>
    /// <param name="dpoaeOverallCriterion">The overall pass criterion.</param>
    /// <param name="numberOfFrequencies">The number of frequencies.</param>
    string GetOverallPassCriterion(int? dpoaeOverallCriterion, int? numberOfFrequencies);
}
