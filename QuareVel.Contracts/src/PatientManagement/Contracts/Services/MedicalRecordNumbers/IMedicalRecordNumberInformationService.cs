/*
 * Groups the formatter and validation contracts behind two read-only properties, so callers reach
 * both through one injected service.
 */
namespace QuareVel.PatientManagement.Contracts.Services.MedicalRecordNumbers;

public interface IMedicalRecordNumberInformationService
{
    #region properties

    IMedicalRecordNumberFormatterService MedicalRecordNumberFormatterService { get; }

    IMedicalRecordNumberValidationService MedicalRecordNumberValidationService { get; }

    #endregion
}
