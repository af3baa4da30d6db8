/*
 * Exposes a QuareVel formatter and validator through the common information-service interface, so
 * callers holding that interface reach both services through one object.
 */
using QuareVel.PatientManagement.Contracts.Services.MedicalRecordNumbers;
using System;

namespace QuareVel.PatientManagement.Services.MedicalRecordNumbers.QuareVelRecordNumber
{
    /// <summary>
    /// Pairs the QuareVel formatter and validator; both are required and fixed at construction.
    /// </summary>
    internal class QuareVelRecordNumberInformationService : IMedicalRecordNumberInformationService
    {
        #region ctor

        /// <summary>
        /// Parameters are the concrete QuareVel classes, so only those can be injected; each null
        /// check throws ArgumentNullException before any property is set.
        /// </summary>
        public QuareVelRecordNumberInformationService(QuareVelRecordNumberFormatterService medicalRecordNumberFormatterService,
            QuareVelRecordNumberValidationService medicalRecordNumberValidationService)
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
        /// Assigned only in the constructor; as a get-only property it cannot be replaced
        /// afterwards.
        /// </summary>
        public IMedicalRecordNumberFormatterService MedicalRecordNumberFormatterService { get; }

        public IMedicalRecordNumberValidationService MedicalRecordNumberValidationService { get; }
        #endregion
    }
}
