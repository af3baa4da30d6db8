/*
 * Saves AbrScreeningWpfTestViewerSettings through a system configuration save service. It uses the
 * component signature and setting key that LoadAbrScreeningTestViewerWpfSettingsService reads, so
 * a value saved here is the one that service's Load asks for. The constructor throws on a null
 * dependency.
 */
using System;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.SystemConfigurationManagement.Contracts.Services;
using QuareVel.TestViewer.Contracts.Model;

namespace QuareVel.TestViewer.Services.Configurations.Abr;

/// <summary>
/// Represents a service that can save the <see cref="AbrScreeningWpfTestViewerSettings"/>.
/// </summary>
internal class SaveAbrScreeningTestViewerWpfSettingsService : ISaveConfigurationService<AbrScreeningWpfTestViewerSettings>
{
    private readonly ISaveSystemConfigurationService<AbrScreeningWpfTestViewerSettings> _systemConfigurationSaveService;

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="systemConfigurationSaveService">An <see cref="ISaveSystemConfigurationService{TConfigurationSetting}"/> implementation for 
    /// saving the <see cref="AbrScreeningWpfTestViewerSettings"/>.</param>
    public SaveAbrScreeningTestViewerWpfSettingsService(
        ISaveSystemConfigurationService<AbrScreeningWpfTestViewerSettings> systemConfigurationSaveService)
    {
        _systemConfigurationSaveService = systemConfigurationSaveService ?? throw new ArgumentNullException(nameof(systemConfigurationSaveService));
    }
    
    /// <inheritdoc />
    public void Save(AbrScreeningWpfTestViewerSettings configuration)
    {
        // The key is taken from the load service's static field instead of a literal, so the load
        // and save paths always name one entry; the configuration is passed on as given, without a
        // null check here.
        _systemConfigurationSaveService.AddOrUpdateSystemConfiguration(
            Signatures.ComponentPatientTestManagement, 
            LoadAbrScreeningTestViewerWpfSettingsService.ConfigurationSettingAbrScreeningWpfTestViewerSettings, configuration);
    }
}
