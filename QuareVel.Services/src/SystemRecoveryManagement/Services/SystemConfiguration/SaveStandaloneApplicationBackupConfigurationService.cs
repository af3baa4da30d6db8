/*
 * Saves the standalone application backup configuration through the generic system configuration
 * save service, using the component id and key that the matching load service reads.
 */
using QuareVel.SystemConfigurationManagement.Contracts.Services;

namespace QuareVel.SystemRecoveryManagement.Services.SystemConfiguration;

internal class SaveStandaloneApplicationBackupConfigurationService : Configuration.Contracts.Services.ISaveConfigurationService<Model.StandaloneApplicationBackupConfiguration>
{
    private readonly ISaveSystemConfigurationService<Model.StandaloneApplicationBackupConfiguration> _systemConfigurationSaveService;

    
    public SaveStandaloneApplicationBackupConfigurationService(ISaveSystemConfigurationService<Model.StandaloneApplicationBackupConfiguration> systemConfigurationSaveService)
    {
        _systemConfigurationSaveService = systemConfigurationSaveService ?? throw new ArgumentNullException(nameof(systemConfigurationSaveService));
    }
    
    
    public void Save(Model.StandaloneApplicationBackupConfiguration configuration)
    {
        // AddOrUpdateSystemConfiguration is given the load service's key constant, so a later Load
        // reads the same entry.
        _systemConfigurationSaveService.AddOrUpdateSystemConfiguration(Signatures.ComponentSystemConfiguration, LoadStandaloneApplicationBackupConfigurationService.LocalDataStoreBackupConfigurationSetting, configuration);
    }
}
