/*
 * Loads AlgoAbrWpfTestViewerConfiguration by passing the patient test management component
 * signature and ConfigurationSettingKey to a system configuration load service.
 * SaveAlgoAbrScreeningTestViewerWpfConfigurationService reuses the same key, which keeps reads and
 * writes on one stored entry.
 */
using QuareVel.Configuration.Contracts.Services;
using QuareVel.SystemConfigurationManagement.Contracts.Services;
using QuareVel.TestViewer.Contracts.Model;

namespace QuareVel.TestViewer.Services.Configurations.AlgoAbr;

/// <summary>
/// Represents a service that can load the <see cref="AlgoAbrWpfTestViewerConfiguration"/>.
/// </summary>
internal class LoadAlgoAbrScreeningTestViewerWpfConfigurationService : ILoadConfigurationService<AlgoAbrWpfTestViewerConfiguration>
{
    /// <summary>
    /// This is shared with SaveAlgoAbrScreeningTestViewerWpfConfigurationService.Save, so renaming
    /// it changes the entry that both services use.
    /// </summary>
    internal static readonly string ConfigurationSettingKey = "AlgoAbrWpfTestViewerConfiguration";
    
    private ILoadSystemConfigurationService<AlgoAbrWpfTestViewerConfiguration> _systemConfigurationLoadService;

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="systemConfigurationLoadService">An <see cref="ILoadSystemConfigurationService{T}"/> implementation for 
    /// loading the <see cref="AlgoAbrWpfTestViewerConfiguration"/>.</param>
    public LoadAlgoAbrScreeningTestViewerWpfConfigurationService(ILoadSystemConfigurationService<AlgoAbrWpfTestViewerConfiguration> systemConfigurationLoadService)
    {
        _systemConfigurationLoadService = systemConfigurationLoadService;
    }
    
    /// <inheritdoc />
    public AlgoAbrWpfTestViewerConfiguration Load() => 
        _systemConfigurationLoadService.Load(Signatures.ComponentPatientTestManagement, ConfigurationSettingKey);
}
