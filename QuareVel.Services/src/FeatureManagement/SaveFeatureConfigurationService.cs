/*
 * Stores a feature configuration in system configuration under the component signature and the key
 * that LoadFeatureConfigurationService reads. Unlike loading, a failed save is logged and
 * rethrown.
 */
namespace QuareVel.FeatureManagement;

using System;

using Configuration.Contracts.Services;

using Constants = Constants;
using Logger.Contracts.Services;
using Signatures = Signatures;
using SystemSettingsContracts = SystemConfigurationManagement.Contracts;

internal class SaveFeatureConfigurationService : ISaveConfigurationService<FeatureConfiguration>
{
    private readonly ILogger _logger;
    private readonly SystemSettingsContracts.Services.ISaveSystemConfigurationService<FeatureConfiguration> _systemConfigurationSaveService;

    public SaveFeatureConfigurationService(
        ILogFactoryService logFactoryService, 
        SystemSettingsContracts.Services.ISaveSystemConfigurationService<FeatureConfiguration> systemConfigurationSaveService)
    {
        // The log factory is checked before the save service, and the logger is created last, once
        // both arguments are known to be non-null.
        if (logFactoryService is null)
        {
            throw new ArgumentNullException(nameof(logFactoryService));
        }

        _systemConfigurationSaveService = systemConfigurationSaveService ?? throw new ArgumentNullException(nameof(systemConfigurationSaveService));

        _logger = logFactoryService.Create(Constants.LoggerName);
    }

    /// <summary>
    /// configuration is not null-checked here; it is passed straight to
    /// AddOrUpdateSystemConfiguration.
    /// </summary>
    public void Save(FeatureConfiguration configuration)
    {
        try
        {
            _systemConfigurationSaveService.AddOrUpdateSystemConfiguration(
                Signatures.ComponentSystemConfiguration,
                LoadFeatureConfigurationService.FeatureConfigurationConfigurationSettings, 
                configuration);
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "Failure while saving feature configuration.");
            // The bare throw keeps the original exception and stack trace for the caller.
            throw;
        }
    }
}
