namespace QuareVel.JALROVEX.Services.Contracts.AudiologyTestManagement.Abr;

using System.Globalization;

/// <summary>
/// Provides an interface that gets all possible Abr auto start option.
/// </summary>
public interface IProvideAbrAutoStartOptionService
{
    /// <summary>
    /// Gets an enumerable containing all possible Abr auto start options.
    /// </summary>
    /// <param name="cultureInfo">The culture to be used to retrieve the localized text.</param>
    IEnumerable<(bool AutoStartOn, string AutoStartOnText)> GetAbrAutoStartOptions(CultureInfo? cultureInfo = default);
}
