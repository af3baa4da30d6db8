/*
 * Saves the QR/barcode configuration for patient management as a system configuration entry under
 * the patient test management component, keyed by a constant declared on the matching load
 * service.
 */
using System;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.PatientManagement.Model;
using QuareVel.SystemConfigurationManagement.Contracts.Services;

namespace QuareVel.PatientManagement.Services.PatientManagementConfigurations;

internal class SavePatientManagementQrBarCodeConfigurationService(
        ISaveSystemConfigurationService<PatientManagementQrBarCodeConfiguration> systemConfigurationSaveService
        ) : ISaveConfigurationService<PatientManagementQrBarCodeConfiguration>
{
    private readonly ISaveSystemConfigurationService<PatientManagementQrBarCodeConfiguration> _systemConfigurationSaveService = systemConfigurationSaveService ?? throw new ArgumentNullException(nameof(systemConfigurationSaveService));


    public void Save(PatientManagementQrBarCodeConfiguration configuration)
    {
        // Unlike the other save services, this key constant is named
        // PatientManagementQrBarCodeConfiguration, with no ConfigurationSetting prefix; it is
        // still read from the load service class.
        _systemConfigurationSaveService.AddOrUpdateSystemConfiguration(
                Signatures.ComponentPatientTestManagement,
                LoadPatientManagementQrBarCodeConfigurationService.PatientManagementQrBarCodeConfiguration,
                configuration);
    }
}
