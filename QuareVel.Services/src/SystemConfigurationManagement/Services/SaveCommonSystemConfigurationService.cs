/*
 * Saves the common system configuration by passing it to the generic save service under the same
 * component id and key that LoadCommonSystemConfigurationService reads.
 */
using QuareVel.SystemConfigurationManagement.Contracts.Services;
using CommonSystemConfiguration = QuareVel.SystemConfigurationManagement.Model.CommonSystemConfiguration;

namespace QuareVel.SystemConfigurationManagement.Services;

internal class SaveCommonSystemConfigurationService : Configuration.Contracts.Services.ISaveConfigurationService<CommonSystemConfiguration>
{
    private readonly ISaveSystemConfigurationService<CommonSystemConfiguration> _systemConfigurationSaveService;

    public SaveCommonSystemConfigurationService(ISaveSystemConfigurationService<CommonSystemConfiguration> systemConfigurationSaveService)
    {
        _systemConfigurationSaveService = systemConfigurationSaveService ?? throw new ArgumentNullException(nameof(systemConfigurationSaveService));
    }

    
    public void Save(CommonSystemConfiguration configuration)
    {
        // The key comes from the load service's constant, so changing it there changes both what
        // is saved and what is loaded.
        _systemConfigurationSaveService.AddOrUpdateSystemConfiguration(Signatures.ComponentSystemConfiguration, LoadCommonSystemConfigurationService.ConfigurationSettingCommonSystemConfiguration, configuration);
    }
}
