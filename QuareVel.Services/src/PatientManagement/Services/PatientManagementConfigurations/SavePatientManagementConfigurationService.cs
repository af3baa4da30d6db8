/*
 * Saves the general patient management configuration through the system configuration save
 * service, keyed by the patient test management component and the setting name declared on its
 * load service.
 */
using System;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.SystemConfigurationManagement.Contracts.Services;
using QuareVel.PatientManagement.Model;

namespace QuareVel.PatientManagement.Services.PatientManagementConfigurations;

internal class SavePatientManagementConfigurationService(
        ISaveSystemConfigurationService<PatientManagementConfiguration> systemConfigurationSaveService
        ) : ISaveConfigurationService<PatientManagementConfiguration>
{
    private readonly ISaveSystemConfigurationService<PatientManagementConfiguration> _systemConfigurationSaveService = systemConfigurationSaveService ?? throw new ArgumentNullException(nameof(systemConfigurationSaveService));


    public void Save(PatientManagementConfiguration configuration)
    {
        // The configuration goes to the system configuration service exactly as received, with no
        // null check, under the key constant shared with the load service.
        _systemConfigurationSaveService.AddOrUpdateSystemConfiguration(
                Signatures.ComponentPatientTestManagement,
                LoadPatientManagementConfigurationService.ConfigurationSettingPatientManagementConfiguration,
                configuration);
    }
}
