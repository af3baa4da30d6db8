/*
 * Bundles the Georgian formatter and validator behind the information interface, so callers get
 * formatting, masking, normalization and validation for Georgian national identifiers from one
 * object.
 */
using System;
using QuareVel.PatientManagement.Contracts.Services.MedicalRecordNumbers;

namespace QuareVel.PatientManagement.Services.MedicalRecordNumbers.Georgia
{
    internal class GeorgiaNationalIdInformationService
        : IMedicalRecordNumberInformationService
    {
    #region Public members

        /// <summary>
        /// Requiring the concrete Georgian types keeps this pair from being mixed with another
        /// scheme's services. A null for either argument throws ArgumentNullException.
        /// </summary>
        public GeorgiaNationalIdInformationService(GeorgiaRecordNumberFormatterService medicalRecordNumberFormatterService, GeorgiaMedicalRecordNumberValidationService medicalRecordNumberValidationService)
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
