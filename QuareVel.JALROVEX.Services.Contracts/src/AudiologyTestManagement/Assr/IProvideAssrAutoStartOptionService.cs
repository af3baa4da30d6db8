namespace QuareVel.JALROVEX.Services.Contracts.AudiologyTestManagement.Assr;

using System.Globalization;

/// <summary>
/// Provides an interface that gets all possible Assr auto start option.
/// </summary>
public interface IProvideAssrAutoStartOptionService
{
    /// <summary>
    /// Gets an enumerable containing all possible Assr auto start options.
    /// </summary>
    /// <param name="cultureInfo">The culture to be used to retrieve the localized text.</param>
    IEnumerable<(bool Value, string Text)> GetAssrAutoStartOptions(CultureInfo? cultureInfo = default);
}
