namespace QuareVel.JALROVEX.Services.Contracts.AudiologyTestManagement.Abr;

using System.Globalization;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.Abr;

/// <summary>
/// Provides an interface providing information about the abr stimulus polarity.
/// </summary>
public interface IProvideAbrStimulusPolarityService
{
    /// <summary>
    /// Gets all abr stimulus polarities.
    /// </summary>
    /// <param name="cultureInfo">The culture to be used to retrieve the localized text.</param>
    IEnumerable<(AbrStimulusPolarity stimulusPolarity, string stimulusPolarityText)> GetStimulusPolarities(CultureInfo? cultureInfo = default);

    /// <summary>
    /// Gets the abr stimulus polarity text for the given <paramref name="stimulusPolarity"/>.
    /// </summary>
    /// <param name="stimulusPolarity">The stimulus polarity.</param>
    /// <param name="cultureInfo">The culture to be used to retrieve the localized text.</param>
    string GetStimulusPolarityName(AbrStimulusPolarity stimulusPolarity, CultureInfo? cultureInfo = default);
}
