/*
 * Normalizes a medical record number by passing it, together with a freshly loaded record number
 * configuration, to the shared helper. That helper strips separators for the checked ID types and
 * left-pads German numbers to twelve digits.
 */
using System;
using QuareVel.Infrastructure.Annotations;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.PatientManagement.Contracts.Services;
using QuareVel.PatientManagement.Model;
using QuareVel.PatientManagement.Services.Helper;

namespace QuareVel.PatientManagement.Services
{
    public class MedicalRecordNumberNormalizationService : IProvideMedicalRecordNumberNormalizationService
    {
        private readonly ILoadConfigurationService<MedicalRecordNumberConfiguration> _medicalRecordNumberConfigurationService;

        public MedicalRecordNumberNormalizationService([NotNull] ILoadConfigurationService<MedicalRecordNumberConfiguration> medicalRecordNumberConfigurationService)
        {
            if (medicalRecordNumberConfigurationService == null)
                throw new ArgumentNullException("medicalRecordNumberConfigurationService");
            this._medicalRecordNumberConfigurationService = medicalRecordNumberConfigurationService;
        }

        public string Normalize(string medicalRecordNumber)
        {
            // The configuration is loaded on every call rather than held here, so each call uses
            // whatever the loader currently returns. A null or empty input, or a null
            // configuration, comes back unchanged.
            return MedicalRecordNumberHelper.Normalize(medicalRecordNumber, this._medicalRecordNumberConfigurationService.Load());
        }
    }
}
