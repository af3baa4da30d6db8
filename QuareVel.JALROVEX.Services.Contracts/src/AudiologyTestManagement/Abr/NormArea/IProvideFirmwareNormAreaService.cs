namespace QuareVel.JALROVEX.Services.Contracts.AudiologyTestManagement.Abr.NormArea;

using QuareVel.JALROVEX.Model.AudiologyTestInformation.Abr;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.Abr.NormArea;

/// <summary>
/// Gets an interface providing access to raw norm area firmware.
/// </summary>
public interface IProvideFirmwareNormAreaService
{
    /// <summary>
    /// Gets the raw norm area firmware image of the given <paramref name="patientType"/> and <paramref name="stimulusType"/>.
    /// </summary>
    /// <param name="patientType">The age group to get data from.</param>
    /// <param name="stimulusType">The stimulus type to get the raw norm area from.</param>
    int[] GetRawNormArea(NormAreaPatientType patientType, AbrStimulusType stimulusType);

    /// <summary>
    /// Checks the consistency of the firmware image.
    /// </summary>
    bool CheckConsistency();
}
