namespace QuareVel.JALROVEX.Services.Contracts.AudiologyTestManagement.Common;

using System.Globalization;
using InstrumentManagement.Model;

/// <summary>
/// Provides an interface providing information about the MainsFrequency configuration.
/// </summary>
public interface IProvideMainsFrequencyOptionService
{
    /// <summary>
    /// Gets an enumerable containing all possible Mains Frequency options.
    /// </summary>
    /// <param name="cultureInfo">The culture to be used to retrieve the localized text.</param>
    IEnumerable<(InstrumentMainsFrequencyConfiguration MainsFrequency, string MainsFrequencyText)> GetMainsFrequencyOptions(CultureInfo? cultureInfo = default);
}
