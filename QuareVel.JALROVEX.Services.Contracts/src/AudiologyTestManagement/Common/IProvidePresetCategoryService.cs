namespace QuareVel.JALROVEX.Services.Contracts.AudiologyTestManagement.Common;

using System.Globalization;

/// <summary>
/// Provides an interface providing information about the Preset Category configuration.
/// </summary>
public interface IProvidePresetCategoryService
{
    /// <summary>
    /// Gets an enumerable containing all possible preset category options.
    /// </summary>
    /// <param name="cultureInfo">The culture to be used to retrieve the localized text.</param>
    IEnumerable<(ushort Value, string Text)> GetCategories(CultureInfo? cultureInfo = default);
}
