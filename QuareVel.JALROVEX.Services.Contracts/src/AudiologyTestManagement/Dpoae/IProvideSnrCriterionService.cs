namespace QuareVel.JALROVEX.Services.Contracts.AudiologyTestManagement.Dpoae;

/// <summary>
/// Provides an interface providing information about the SNR criterion.
/// </summary>
public interface IProvideSnrCriterionService
{
    /// <summary>
    /// Gets the localized SNR criterion.
    /// </summary>
    /// <param name="dpSingleCriterion">The single frequency criterion.</param>
    string GetSnrCriterion(int? dpSingleCriterion);
}
