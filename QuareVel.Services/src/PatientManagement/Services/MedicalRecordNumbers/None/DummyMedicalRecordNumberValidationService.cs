/*
 * Validator for the None record type that accepts every input, including null and empty strings.
 */
using QuareVel.PatientManagement.Contracts.Services.MedicalRecordNumbers;

namespace QuareVel.PatientManagement.Services.MedicalRecordNumbers.None
{
    internal class DummyMedicalRecordNumberValidationService : IMedicalRecordNumberValidationService
    {
        public bool IsValid(string medicalRecordNumber)
        {
            return true;
        }
    }
}
