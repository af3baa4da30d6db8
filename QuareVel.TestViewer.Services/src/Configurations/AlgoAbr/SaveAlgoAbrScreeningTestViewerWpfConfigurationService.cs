/*
 * Saves AlgoAbrWpfTestViewerConfiguration through a system configuration save service. It uses the
 * patient test management component signature and the ConfigurationSettingKey defined on
 * LoadAlgoAbrScreeningTestViewerWpfConfigurationService, so a saved value is what that loader
 * later requests.
 */
using QuareVel.Configuration.Contracts.Services;
using QuareVel.SystemConfigurationManagement.Contracts.Services;
using QuareVel.TestViewer.Contracts.Model;

namespace QuareVel.TestViewer.Services.Configurations.AlgoAbr;

/// <summary>
/// Represents a service that can save the <see cref="AlgoAbrWpfTestViewerConfiguration"/>.
/// </summary>
internal class SaveAlgoAbrScreeningTestViewerWpfConfigurationService : ISaveConfigurationService<AlgoAbrWpfTestViewerConfiguration>
{
    private ISaveSystemConfigurationService<AlgoAbrWpfTestViewerConfiguration> _systemConfigurationSaveService;

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="systemConfigurationSaveService">An <see cref="ISaveSystemConfigurationService{TConfigurationSetting}"/> implementation for 
    /// saving the <see cref="AlgoAbrWpfTestViewerConfiguration"/>.</param>
    public SaveAlgoAbrScreeningTestViewerWpfConfigurationService(
        ISaveSystemConfigurationService<AlgoAbrWpfTestViewerConfiguration> systemConfigurationSaveService)
    {
        _systemConfigurationSaveService = systemConfigurationSaveService;
    }
    
    /// <inheritdoc />
    public void Save(AlgoAbrWpfTestViewerConfiguration configuration)
    {
        // The component signature and key must match the ones the loader passes to Load, or the
        // saved configuration would sit under a different entry than the one that is read back.
        _systemConfigurationSaveService.AddOrUpdateSystemConfiguration(
            Signatures.ComponentPatientTestManagement, 
            LoadAlgoAbrScreeningTestViewerWpfConfigurationService.ConfigurationSettingKey, configuration);
    }
}
