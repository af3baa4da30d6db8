/*
 * Exposes a medical record number configuration that the injected loading service loads on first
 * access, then reuses for the life of this instance.
 */
using System;
using QuareVel.PatientManagement.Model;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.PatientManagement.Contracts.Services;

namespace QuareVel.PatientManagement.Services.MedicalRecordNumbers
{
    internal class MedicalRecordNumberConfigurationService : IMedicalRecordNumberConfigurationService
    {
        private readonly Lazy<MedicalRecordNumberConfiguration> _lazyMedicalRecordNumberConfiguration;

        public MedicalRecordNumberConfigurationService(ILoadConfigurationService<MedicalRecordNumberConfiguration> medicalRecordNumberConfigurationLoadingService)
        {
            if (medicalRecordNumberConfigurationLoadingService == null)
            {
                throw new ArgumentNullException(nameof(medicalRecordNumberConfigurationLoadingService));
            }

            // Load is only handed over as the factory, so nothing loads here; Lazy's default
            // thread-safe mode runs it at most once, and caches and rethrows any exception it
            // throws.
            _lazyMedicalRecordNumberConfiguration = new Lazy<MedicalRecordNumberConfiguration>(medicalRecordNumberConfigurationLoadingService.Load);
        }

        public MedicalRecordNumberConfiguration FullMedicalRecordNumberConfiguration => _lazyMedicalRecordNumberConfiguration.Value;
    }
}
