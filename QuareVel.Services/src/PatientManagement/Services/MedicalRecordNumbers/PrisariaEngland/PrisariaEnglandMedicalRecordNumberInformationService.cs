/*
 * Pairs the PrisariaEngland formatter and validator behind the shared information-service
 * interface; both are fixed at construction and never change.
 */
using QuareVel.PatientManagement.Contracts.Services.MedicalRecordNumbers;

using System;

namespace QuareVel.PatientManagement.Services.MedicalRecordNumbers.PrisariaEngland
{
    internal class PrisariaEnglandMedicalRecordNumberInformationService : IMedicalRecordNumberInformationService
    {
        #region ctor

        /// <summary>
        /// The null-coalescing throws keep either property from ever holding null; the formatter is
        /// checked first, so a null formatter throws before the validator argument is looked at.
        /// </summary>
        public PrisariaEnglandMedicalRecordNumberInformationService(PrisariaEnglandMedicalRecordNumberFormatterService medicalRecordNumberFormatterService,
            PrisariaEnglandMedicalRecordNumberValidationService medicalRecordNumberValidationService)
        {
            MedicalRecordNumberFormatterService = medicalRecordNumberFormatterService ?? throw new ArgumentNullException(nameof(medicalRecordNumberFormatterService));
            MedicalRecordNumberValidationService = medicalRecordNumberValidationService ?? throw new ArgumentNullException(nameof(medicalRecordNumberValidationService));
        }
        #endregion

        #region Properties
        /// <summary>
        /// Returned as the interface, hiding the concrete PrisariaEngland type from callers.
        /// </summary>
        public IMedicalRecordNumberFormatterService MedicalRecordNumberFormatterService { get; }

        public IMedicalRecordNumberValidationService MedicalRecordNumberValidationService { get; }
        #endregion
    }
}
