namespace QuareVel.JALROVEX.Services.Contracts.AudiologyTestManagement.Abr.NormArea;

using QuareVel.JALROVEX.Model.AudiologyTestInformation.Abr.NormArea;

/// <summary>
/// Gets an interface providing a service calculating an age and matching the ABR age group by age.
/// </summary>
public interface IProvideNormAreaAgeGroupService
{
    /// <summary>
    /// Gets the <see cref="NormAreaPatientType"/>.
    /// </summary>
    /// <param name="dateOfBirth">The date of birth.</param>
    /// <param name="testDate">The test date.</param>
    NormAreaPatientType GetByTimeSpan(DateTime dateOfBirth, DateTime testDate);
}
