/*
 * Saves the patient list view configuration set as a system configuration entry under the patient
 * test management component, using the setting name declared on the list view load service.
 */
using System;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.PatientManagement.Model.FieldConfigurations;
using QuareVel.SystemConfigurationManagement.Contracts.Services;

namespace QuareVel.PatientManagement.Services.PatientManagementConfigurations;

internal class SavePatientListViewConfigurationSetService(
        ISaveSystemConfigurationService<PatientListViewConfigurationSet> systemConfigurationSaveService
        ) : ISaveConfigurationService<PatientListViewConfigurationSet>
{
    private readonly ISaveSystemConfigurationService<PatientListViewConfigurationSet> _systemConfigurationSaveService = systemConfigurationSaveService ?? throw new ArgumentNullException(nameof(systemConfigurationSaveService));


    public void Save(PatientListViewConfigurationSet configuration)
    {
        // The key constant is declared on the load service class, so changing it there changes
        // where this save writes; the set is passed on without a null check.
        _systemConfigurationSaveService.AddOrUpdateSystemConfiguration(
                Signatures.ComponentPatientTestManagement,
                LoadPatientListViewConfigurationSetService.ConfigurationSettingPatientListViewConfigurationSet,
                configuration);
    }
}
