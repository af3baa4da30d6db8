/*
 * Bundles the Danish formatter and validator behind the information interface, so callers get both
 * halves of the Danish scheme from one object.
 */
using System;
using QuareVel.PatientManagement.Contracts.Services.MedicalRecordNumbers;

namespace QuareVel.PatientManagement.Services.MedicalRecordNumbers.Denmark
{
    internal class DenmarkMedicalRecordNumberInformationService :
        IMedicalRecordNumberInformationService
    {
    #region Public members

        /// <summary>
        /// The concrete Danish parameter types keep this pair from being mixed with another
        /// scheme's services. A null for either argument throws ArgumentNullException at
        /// construction.
        /// </summary>
        public DenmarkMedicalRecordNumberInformationService(DenmarkMedicalRecordNumberFormatterService medicalRecordNumberFormatterService, DenmarkMedicalRecordNumberValidationService medicalRecordNumberValidationService)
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
