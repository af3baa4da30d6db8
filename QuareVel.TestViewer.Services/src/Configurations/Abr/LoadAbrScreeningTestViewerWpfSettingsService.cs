/*
 * Loads the AbrScreeningWpfTestViewerSettings by passing the patient test management component
 * signature and a fixed setting key to a system configuration load service, and returns whatever
 * that service gives back. The key is exposed internally so that
 * SaveAbrScreeningTestViewerWpfSettingsService writes to the same entry this class reads.
 */
using System;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.SystemConfigurationManagement.Contracts.Services;
using QuareVel.TestViewer.Contracts.Model;

namespace QuareVel.TestViewer.Services.Configurations.Abr;

/// <summary>
/// Represents a service that can load the <see cref="AbrScreeningWpfTestViewerSettings"/>.
/// </summary>
internal class LoadAbrScreeningTestViewerWpfSettingsService : ILoadConfigurationService<AbrScreeningWpfTestViewerSettings>
{
    /// <summary>
    /// Both Load here and SaveAbrScreeningTestViewerWpfSettingsService.Save pass this key, so
    /// changing its text moves the entry that both of them address.
    /// </summary>
    internal static readonly string ConfigurationSettingAbrScreeningWpfTestViewerSettings = "AbrScreeningWpfTestViewerSettings";
    private readonly ILoadSystemConfigurationService<AbrScreeningWpfTestViewerSettings> _systemConfigurationLoadService;

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="systemConfigurationLoadService">An <see cref="ILoadSystemConfigurationService{T}"/> implementation for 
    /// loading the <see cref="AbrScreeningWpfTestViewerSettings"/>.</param>
    public LoadAbrScreeningTestViewerWpfSettingsService(
        ILoadSystemConfigurationService<AbrScreeningWpfTestViewerSettings> systemConfigurationLoadService)
    {
        // Rejecting a null dependency here makes a wiring problem show up when the service is
        // constructed rather than on the first call to Load.
        _systemConfigurationLoadService = systemConfigurationLoadService ?? throw new ArgumentNullException(nameof(systemConfigurationLoadService));
    }
    
    /// <inheritdoc />
    public AbrScreeningWpfTestViewerSettings Load() => 
        _systemConfigurationLoadService.Load(Signatures.ComponentPatientTestManagement, ConfigurationSettingAbrScreeningWpfTestViewerSettings);
}
