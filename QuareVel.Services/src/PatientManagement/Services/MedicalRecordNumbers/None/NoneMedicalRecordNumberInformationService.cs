/*
 * Pairs the pass-through None formatter with the accept-all None validator, so callers of this
 * information service get record numbers back unchanged and every one judged valid.
 */
using System;

using QuareVel.PatientManagement.Contracts.Services.MedicalRecordNumbers;

namespace QuareVel.PatientManagement.Services.MedicalRecordNumbers.None
{
    internal class NoneMedicalRecordNumberInformationService : IMedicalRecordNumberInformationService
    {
        #region ctor

        /// <summary>
        /// Takes the concrete dummy types rather than the interfaces, so only those two classes can
        /// be passed in; null for either throws ArgumentNullException.
        /// </summary>
        public NoneMedicalRecordNumberInformationService(DummyMedicalRecordNumberFormatterService medicalRecordNumberFormatterService, DummyMedicalRecordNumberValidationService medicalRecordNumberValidationService)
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
        /// Exposed through the interface so callers see the shared contract rather than the dummy
        /// type.
        /// </summary>
        public IMedicalRecordNumberFormatterService MedicalRecordNumberFormatterService { get; }

        public IMedicalRecordNumberValidationService MedicalRecordNumberValidationService { get; }
        #endregion
    }
}
