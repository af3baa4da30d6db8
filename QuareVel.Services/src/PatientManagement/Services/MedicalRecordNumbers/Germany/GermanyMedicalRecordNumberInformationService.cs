/*
 * Bundles the Germany formatter and validator into one IMedicalRecordNumberInformationService,
 * exposing the concrete instances through interface-typed, get-only properties fixed at
 * construction.
 */
using System;

using QuareVel.PatientManagement.Contracts.Services.MedicalRecordNumbers;

namespace QuareVel.PatientManagement.Services.MedicalRecordNumbers.Germany
{
    internal class GermanyMedicalRecordNumberInformationService : IMedicalRecordNumberInformationService
    {
        #region ctor

        /// <summary>
        /// Both dependencies are required; a null for either throws ArgumentNullException before
        /// any property is assigned, so a constructed instance never exposes a null service.
        /// </summary>
        public GermanyMedicalRecordNumberInformationService(GermanyMedicalRecordNumberFormatterService medicalRecordNumberFormatterService,
            GermanyMedicalRecordNumberValidationService medicalRecordNumberValidationService)
        {
            if (medicalRecordNumberFormatterService == null)
            {
                throw new ArgumentNullException(nameof(medicalRecordNumberFormatterService));
            }

            if (medicalRecordNumberValidationService == null)
            {
                throw new ArgumentNullException(nameof(medicalRecordNumberValidationService));
            }

            MedicalRecordNumberFormatterService = medicalRecordNumberFormatterService;
            MedicalRecordNumberValidationService = medicalRecordNumberValidationService;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Holds the instance passed to the constructor, typed as the interface so callers see only
        /// the shared contract.
        /// </summary>
        public IMedicalRecordNumberFormatterService MedicalRecordNumberFormatterService { get; }

        public IMedicalRecordNumberValidationService MedicalRecordNumberValidationService { get; }
        #endregion
    }
}
