/*
 * Persists the patient demographics UI layout in the system configuration store under a fixed
 * component identifier and setting key. Save stores a caller-supplied layout. Reset overwrites
 * that same setting with a freshly constructed instance, so after a reset later reads see the
 * default values. Both operations write the same key, so the last call wins.
 */
using QuareVel.ANNA.Dto.LayoutConfiguration;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.LayoutConfiguration;
using QuareVel.SystemConfigurationManagement.Contracts.Services;
using System;

namespace QuareVel.ANNA.Services.Services.LayoutConfiguration
{
    internal class SavePatientDemographicsUiLayoutConfigurationService : ISaveConfigurationService<PatientDemographicsUiLayoutConfiguration>, IProvideResetPatientDemographicsUiLayoutConfigurationService
    {
        private readonly ISaveSystemConfigurationService<PatientDemographicsUiLayoutConfiguration> _systemConfigurationSaveService;

        public SavePatientDemographicsUiLayoutConfigurationService(ISaveSystemConfigurationService<PatientDemographicsUiLayoutConfiguration> systemConfigurationSaveService)
        {
            _systemConfigurationSaveService = systemConfigurationSaveService ?? throw new ArgumentNullException(nameof(systemConfigurationSaveService));
        }

        /// <summary>
        /// The configuration goes to the store unchanged, without validation here; its handling of
        /// null depends on the store.
        /// </summary>
        public void Save(PatientDemographicsUiLayoutConfiguration configuration)
        {
            _systemConfigurationSaveService.AddOrUpdateSystemConfiguration(Signatures.ConfigurationComponentIdSystemConfiguration, Signatures.ConfigurationSettingPatientDemographicsUiLayoutConfiguration, configuration);
        }

        public void Reset()
        {
            // A new instance carries whatever defaults the layout type's constructor sets; the
            // stored layout is replaced, not merged.
            PatientDemographicsUiLayoutConfiguration configuration = new PatientDemographicsUiLayoutConfiguration();
            _systemConfigurationSaveService.AddOrUpdateSystemConfiguration(Signatures.ConfigurationComponentIdSystemConfiguration, Signatures.ConfigurationSettingPatientDemographicsUiLayoutConfiguration, configuration);
        }
    }
}
