namespace QuareVel.PatientManagement.Contracts.Services;

/// <summary>
/// Brings a medical record number into its stored form under the configured record number type.
/// </summary>
public interface IProvideMedicalRecordNumberNormalizationService
{
    string Normalize(string medicalRecordNumber);
}
