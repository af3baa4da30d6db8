/*
 * Bundles the customizable-format formatter and validator behind the information interface, so
 * callers get both halves of one numbering scheme from a single object.
 */
using System;
using QuareVel.PatientManagement.Contracts.Services.MedicalRecordNumbers;

namespace QuareVel.PatientManagement.Services.MedicalRecordNumbers.Customizable
{
    internal class CustomizableMedicalRecordNumberInformationService :
        IMedicalRecordNumberInformationService
    {
    #region Public members

        /// <summary>
        /// Taking the concrete customizable types rather than the interfaces keeps this object from
        /// being paired with another scheme's formatter or validator. A null for either argument
        /// throws ArgumentNullException at construction.
        /// </summary>
        public CustomizableMedicalRecordNumberInformationService(CustomizableRecordNumberFormatterService medicalRecordNumberFormatterService, CustomizableMedicalRecordNumberValidationService medicalRecordNumberValidationService)
        {
            MedicalRecordNumberFormatterService = medicalRecordNumberFormatterService ?? throw new ArgumentNullException(nameof(medicalRecordNumberFormatterService));
            MedicalRecordNumberValidationService = medicalRecordNumberValidationService ?? throw new ArgumentNullException(nameof(medicalRecordNumberValidationService));
        }

        /// <inheritdoc />
        public IMedicalRecordNumberFormatterService MedicalRecordNumberFormatterService { get; }

        /// <inheritdoc />
        public IMedicalRecordNumberValidationService MedicalRecordNumberValidationService { get; }

    #endregion
    }
}
