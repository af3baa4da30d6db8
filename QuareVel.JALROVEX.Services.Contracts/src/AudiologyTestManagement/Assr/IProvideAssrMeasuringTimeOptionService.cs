namespace QuareVel.JALROVEX.Services.Contracts.AudiologyTestManagement.Assr;

using System.Globalization;

/// <summary>
/// Provides an interface that gets all possible Assr measuring time.
/// </summary>
public interface IProvideAssrMeasuringTimeOptionService
{
    /// <summary>
    /// Gets an enumerable containing all possible Assr measuring time.
    /// </summary>
    /// <param name="cultureInfo">The culture to be used to retrieve the localized text.</param>
    IEnumerable<(ushort assrMeasuringTimeLevel, string measuringTimeTranslation)> GetAssrMeasuringTimeOptions(CultureInfo? cultureInfo = default);
}
