namespace QuareVel.JALROVEX.Services.Contracts.AudiologyTestManagement.Assr;

using System.Globalization;

/// <summary>
/// Provides an interface that gets all possible Assr levels.
/// </summary>
public interface IProvideAssrLevelOptionService
{
    /// <summary>
    /// Gets an enumerable containing all possible Assr levels.
    /// </summary>
    /// <param name="cultureInfo">The culture to be used to retrieve the localized text.</param>
    IEnumerable<(ushort Value, string Text)> GetAssrLevels(CultureInfo? cultureInfo = default);
}
