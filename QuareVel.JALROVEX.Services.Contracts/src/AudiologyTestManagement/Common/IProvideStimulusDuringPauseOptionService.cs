namespace QuareVel.JALROVEX.Services.Contracts.AudiologyTestManagement.Common;

using System.Globalization;

/// <summary>
/// Gets an interface containing localized text for the stimulus during pause.
/// </summary>
public interface IProvideStimulusDuringPauseOptionService
{
    /// <summary>
    /// Gets an enumerable containing all possible stimulus during pause options.
    /// </summary>
    /// <param name="cultureInfo">The culture to be used to retrieve the localized text.</param>
    IEnumerable<(bool IsEnabled, string Text)> GetStimulusDuringPauseOptions(CultureInfo? cultureInfo = default);
}
