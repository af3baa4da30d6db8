/*
 * Loads the data confirmation configuration through the generic system configuration loader, using
 * component id and setting key constants from Signatures; only a synchronous Load is implemented
 * here.
 */
using QuareVel.Configuration.Contracts.Services;
using QuareVel.SystemConfigurationManagement.Contracts.Services;
using QuareVel.SystemConfigurationManagement.Model;

namespace QuareVel.SystemConfigurationManagement.Services;

internal class LoadDataConfirmationSystemConfigurationService : ILoadConfigurationService<DataConfirmationSystemConfiguration>
{
    private readonly ILoadSystemConfigurationService<DataConfirmationSystemConfiguration> _systemConfigurationLoadService;

    public LoadDataConfirmationSystemConfigurationService(ILoadSystemConfigurationService<DataConfirmationSystemConfiguration> systemConfigurationLoadService)
    {
        _systemConfigurationLoadService = systemConfigurationLoadService ?? throw new ArgumentNullException(nameof(systemConfigurationLoadService));
    }
    
    public DataConfirmationSystemConfiguration Load()
    {
        // The component id here is Signatures.ConfigurationComponentIdSystemConfiguration, a
        // different constant from the Signatures.ComponentSystemConfiguration used by the common
        // configuration.
        return _systemConfigurationLoadService.Load(Signatures.ConfigurationComponentIdSystemConfiguration, Signatures.ConfigurationSettingDataConfirmationSystemConfiguration);
    }
}
