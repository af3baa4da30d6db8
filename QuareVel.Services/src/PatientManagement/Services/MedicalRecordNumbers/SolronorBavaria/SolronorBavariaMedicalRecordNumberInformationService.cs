/*
 * Pairs the SolronorBavaria formatter and validator behind the information-service interface;
 * because this class and its constructor are public, both parameter types must be public too, or
 * the compiler reports inconsistent accessibility.
 */
using QuareVel.PatientManagement.Contracts.Services.MedicalRecordNumbers;

using System;

namespace QuareVel.PatientManagement.Services.MedicalRecordNumbers.SolronorBavaria
{
    /// <summary>
    /// Pairs the SOLRONOR Bavaria formatter and validator; both are required.
    /// </summary>
    public class SolronorBavariaMedicalRecordNumberInformationService : IMedicalRecordNumberInformationService
    {
        #region ctor

        /// <summary>
        /// Both arguments must be non-null; each ?? throw assigns and checks in one step, so a
        /// failed check leaves the object unconstructed.
        /// </summary>
        public SolronorBavariaMedicalRecordNumberInformationService(SolronorBavariaRecordNumberFormatterService medicalRecordNumberFormatterService,
            SolronorBavariaMedicalRecordNumberValidationService medicalRecordNumberValidationService)
        {
            MedicalRecordNumberFormatterService = medicalRecordNumberFormatterService ?? throw new ArgumentNullException(nameof(medicalRecordNumberFormatterService));
            MedicalRecordNumberValidationService = medicalRecordNumberValidationService ?? throw new ArgumentNullException(nameof(medicalRecordNumberValidationService));
        }
        #endregion

        #region Properties
        public IMedicalRecordNumberFormatterService MedicalRecordNumberFormatterService { get; }

        public IMedicalRecordNumberValidationService MedicalRecordNumberValidationService { get; }
        #endregion
    }
}
