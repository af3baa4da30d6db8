/*
 * One-method contract returning a bool for a medical record number string.
 */
namespace QuareVel.PatientManagement.Contracts.Services.MedicalRecordNumbers;

public interface IMedicalRecordNumberValidationService
{
    bool IsValid(string medicalRecordNumber);
}
