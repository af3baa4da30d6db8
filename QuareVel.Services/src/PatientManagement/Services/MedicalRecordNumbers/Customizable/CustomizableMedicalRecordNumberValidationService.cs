/*
 * Accepts every medical record number for the customizable scheme: IsValid returns true for any
 * input, including null and empty strings.
 */
using QuareVel.PatientManagement.Contracts.Services.MedicalRecordNumbers;

namespace QuareVel.PatientManagement.Services.MedicalRecordNumbers.Customizable
{
    internal class CustomizableMedicalRecordNumberValidationService :
        IMedicalRecordNumberValidationService
    {
    #region Implementation of _IMedicalRecordNumberValidationService

        /// <inheritdoc />
        public bool IsValid(string medicalRecordNumber) => true;

    #endregion
    }
}
