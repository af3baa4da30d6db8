/*
 * Bundles the Turkey formatter and validator behind the shared information-service interface; both
 * instances are fixed at construction and exposed through get-only properties.
 */
using System;

using QuareVel.PatientManagement.Contracts.Services.MedicalRecordNumbers;

namespace QuareVel.PatientManagement.Services.MedicalRecordNumbers.Turkey
{
    internal class TurkeyMedicalRecordNumberInformationService : IMedicalRecordNumberInformationService
    {
        #region ctor

        /// <summary>
        /// Concrete parameter types tie this class to the Turkey services; null for either throws
        /// ArgumentNullException, formatter checked first, so neither property can be null
        /// afterwards.
        /// </summary>
        public TurkeyMedicalRecordNumberInformationService(TurkeyMedicalRecordNumberFormatterService medicalRecordNumberFormatterService,
            TurkeyMedicalRecordNumberValidationService medicalRecordNumberValidationService)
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
        /// Typed as the interface so callers depend only on the common formatter contract.
        /// </summary>
        public IMedicalRecordNumberFormatterService MedicalRecordNumberFormatterService { get; }

        public IMedicalRecordNumberValidationService MedicalRecordNumberValidationService { get; }
        #endregion
    }
}
