/*
 * Loads the common system configuration, synchronously or asynchronously, by delegating to the
 * generic system configuration loader with a fixed component id and key.
 */
using QuareVel.SystemConfigurationManagement.Contracts.Services;
using CommonSystemConfiguration = QuareVel.SystemConfigurationManagement.Model.CommonSystemConfiguration;

namespace QuareVel.SystemConfigurationManagement.Services;

internal class LoadCommonSystemConfigurationService : Configuration.Contracts.Services.ILoadConfigurationService<CommonSystemConfiguration>
{
    #region Dependencies

    private readonly ILoadSystemConfigurationService<CommonSystemConfiguration> _systemConfigurationLoadService;
    
    #endregion
    
    
    #region Constants

    /// <summary>
    /// Key under which the common configuration is stored. SaveCommonSystemConfigurationService
    /// reuses this field, so saving and loading address the same entry.
    /// </summary>
    internal static readonly string ConfigurationSettingCommonSystemConfiguration = "CommonSystemConfiguration";
    

    #endregion
    
    
    #region Constructors

    public LoadCommonSystemConfigurationService(ILoadSystemConfigurationService<CommonSystemConfiguration> systemConfigurationLoadService)
    {
        _systemConfigurationLoadService = systemConfigurationLoadService ?? throw new ArgumentNullException(nameof(systemConfigurationLoadService));
    }

    #endregion
    
    
    #region LoadConfigurationService

    public CommonSystemConfiguration Load()
    {
        // Returns whatever the generic loader gives back; with the database loader, a missing or
        // empty entry yields a new default instance instead of null.
        return _systemConfigurationLoadService.Load(Signatures.ComponentSystemConfiguration, ConfigurationSettingCommonSystemConfiguration);
    }

    public async Task<CommonSystemConfiguration> LoadAsync(CancellationToken cancellationToken)
    {
        var systemConfiguration = await _systemConfigurationLoadService.LoadAsync(Signatures.ComponentSystemConfiguration, ConfigurationSettingCommonSystemConfiguration, cancellationToken);
        return systemConfiguration;
    }
    
    #endregion
}
