namespace QuareVel.JALROVEX.Services.Contracts.AudiologyTestManagement.Abr;

using System.Globalization;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.Abr.NormArea;

/// <summary>
/// Provides an interface providing information about ABR age groups.
/// </summary>
public interface IProvideAgeGroupService
{
    /// <summary>
    /// Gets the available age group options.
    /// </summary>
    /// <param name="cultureInfo">The culture info.</param>
    IEnumerable<(NormAreaPatientType normeType, string normeTypeText)> GetAgeGroups(CultureInfo? cultureInfo = default);

    /// <summary>
    /// Gets the age group name.
    /// </summary>
    /// <param name="normAreaPatientType">The age group to convert.</param>
    /// <param name="cultureInfo">The culture info.</param>
    string GetAgeGroupName(NormAreaPatientType normAreaPatientType, CultureInfo? cultureInfo = default);
}
