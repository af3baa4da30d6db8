/*
 * Accepts a Georgian number when the shared helper, given its hyphen-and-space set to ignore,
 * extracts exactly eleven digits; no checksum is computed.
 */
using QuareVel.PatientManagement.Contracts.Services.MedicalRecordNumbers;

namespace QuareVel.PatientManagement.Services.MedicalRecordNumbers.Georgia
{
    internal class GeorgiaMedicalRecordNumberValidationService :
        IMedicalRecordNumberValidationService
    {
    #region Implementation of _IMedicalRecordNumberValidationService

        /// <inheritdoc />
        public bool IsValid(string medicalRecordNumber)
        {
            if (!MedicalRecordNumberHelper.GetDigits(medicalRecordNumber, MedicalRecordNumberHelper.HyphensAndSpace, out var digits))
                return false;

            if (digits is not { Length: 11 })
                return false;

            return true;
        }

    #endregion

    }
}
