/*
 * Loads the standalone application backup configuration, synchronously or asynchronously, by
 * delegating to the generic system configuration loader with the common component id and a fixed
 * key.
 */
using QuareVel.SystemConfigurationManagement.Contracts.Services;

namespace QuareVel.SystemRecoveryManagement.Services.SystemConfiguration;

internal class LoadStandaloneApplicationBackupConfigurationService : Configuration.Contracts.Services.ILoadConfigurationService<Model.StandaloneApplicationBackupConfiguration>
{
    #region Dependencies

    private readonly ILoadSystemConfigurationService<Model.StandaloneApplicationBackupConfiguration> _systemConfigurationLoadService;
    
    #endregion
    
    
    #region Constants

    /// <summary>
    /// Key for the backup configuration entry, shared with
    /// SaveStandaloneApplicationBackupConfigurationService so that both address one entry. It
    /// differs from the common configuration's key, so the two are separate entries under the same
    /// component id.
    /// </summary>
    internal static readonly string LocalDataStoreBackupConfigurationSetting = "StandaloneApplicationBackupConfiguration";
    

    #endregion
    
    
    #region Constructors

    public LoadStandaloneApplicationBackupConfigurationService(ILoadSystemConfigurationService<Model.StandaloneApplicationBackupConfiguration> systemConfigurationLoadService)
    {
        _systemConfigurationLoadService = systemConfigurationLoadService ?? throw new ArgumentNullException(nameof(systemConfigurationLoadService));
    }

    #endregion
    
    
    #region LoadConfigurationService

    public Model.StandaloneApplicationBackupConfiguration Load()
    {
        return _systemConfigurationLoadService.Load(Signatures.ComponentSystemConfiguration, LocalDataStoreBackupConfigurationSetting);
    }

    public async Task<Model.StandaloneApplicationBackupConfiguration> LoadAsync(CancellationToken cancellationToken)
    {
        // The cancellation token is passed through to the loader, and the awaited result is
        // returned unchanged.
        var systemConfiguration = await _systemConfigurationLoadService.LoadAsync(Signatures.ComponentSystemConfiguration, LocalDataStoreBackupConfigurationSetting, cancellationToken);
        return systemConfiguration;
    }
    
    #endregion
}
