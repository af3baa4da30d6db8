namespace QuareVel.JALROVEX.Services.Contracts.AudiologyTestManagement.Abr;

using System.Globalization;

/// <summary>
/// Provides an interface providing information about all possible abr stimulus levels.
/// </summary>
public interface IProvideAbrLevelService
{
    /// <summary>
    /// Gets all possible abr levels.
    /// </summary>
    /// <param name="cultureInfo">The culture to be used to retrieve the localized text.</param>
    IEnumerable<(ushort abrLevel, string abrLevelText)> GetAbrLevels(CultureInfo? cultureInfo = default);
}
