namespace QuareVel.JALROVEX.Services.Contracts.AudiologyTestManagement.Abr.NormArea;

using QuareVel.JALROVEX.Model.AudiologyTestInformation.Abr;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.Abr.NormArea;
using QuareVel.JALROVEX.Model.TransducerInformation;

/// <summary>
/// Gets an interface providing a service converting the provided raw normative areas firmware data and converts them into <see cref="NormAreaSet"/> objects.
/// </summary>
public interface ICreateNormAreaSetsByFirmwareDataService
{
    /// <summary>
    /// Creates <see cref="NormAreaSet" /> from raw norm area firmware data.
    /// </summary>
    /// <param name="patientType">The age group to get data from.</param>
    /// <param name="stimulusType">The stimulus type to get norm area entities from.</param>
    /// <param name="firmwareImageRawData">The raw firmware image data to convert from.</param>
    IEnumerable<NormAreaSet> CreateFromFirmwareBlob(NormAreaPatientType patientType, AbrStimulusType stimulusType, int[] firmwareImageRawData);
}
