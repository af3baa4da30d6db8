namespace QuareVel.JALROVEX.Services.Contracts.AudiologyTestManagement.Common;

using System.Globalization;

/// <summary>
/// Provides an interface providing information about the Preset Status configuration.
/// </summary>
public interface IProvidePresetStatusOptionService
{
    /// <summary>
    /// Gets an enumerable containing all possible preset status options.
    /// </summary>
    /// <param name="cultureInfo">The culture to be used to retrieve the localized text.</param>
    IEnumerable<(bool IsActive, string Text)> GetPresetStatusOptions(CultureInfo? cultureInfo = default);
}
