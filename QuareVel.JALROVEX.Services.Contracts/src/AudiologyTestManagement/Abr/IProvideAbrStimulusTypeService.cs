namespace QuareVel.JALROVEX.Services.Contracts.AudiologyTestManagement.Abr;

using System.Globalization;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.Abr;

/// <summary>
/// Provides an interface providing information about all possible abr stimulus types.
/// </summary>
public interface IProvideAbrStimulusTypeService
{
    /// <summary>
    /// Gets all possible abr stimulus types.
    /// </summary>
    /// <param name="cultureInfo">The culture to be used to retrieve the localized text.</param>
    IEnumerable<(AbrStimulusType stimulusType, string stimulusTypeText)> GetStimulusTypes(CultureInfo? cultureInfo = default);

    /// <summary>
    /// Gets the stimulus name based on the given <paramref name="stimulusType" />.
    /// </summary>
    /// <param name="stimulusType">The type of the stimulus.</param>
    /// <param name="cultureInfo">The culture to be used to retrieve the localized text.</param>
    string GetStimulusTypeName(AbrStimulusType stimulusType, CultureInfo? cultureInfo = default);
}
