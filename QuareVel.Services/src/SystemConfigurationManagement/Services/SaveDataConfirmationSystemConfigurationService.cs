/*
 * Saves a data confirmation configuration by passing it to the generic system configuration saver
 * under a fixed component id and setting key. The saver's (success, failure reason) result is not
 * passed on, since Save returns nothing.
 */
using System;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.SystemConfigurationManagement.Contracts.Services;
using QuareVel.SystemConfigurationManagement.Model;

namespace QuareVel.SystemConfigurationManagement.Services;

public class SaveDataConfirmationSystemConfigurationService : ISaveConfigurationService<DataConfirmationSystemConfiguration> 
{
    private readonly ISaveSystemConfigurationService<DataConfirmationSystemConfiguration> _systemConfigurationSaveService;

    #region Constructors

    /// <summary>
    /// Only the saver is required; a null saver throws ArgumentNullException at construction.
    /// </summary>
    public SaveDataConfirmationSystemConfigurationService(
        ISaveSystemConfigurationService<DataConfirmationSystemConfiguration> systemConfigurationSaveService)
    {
        _systemConfigurationSaveService = systemConfigurationSaveService ?? throw new ArgumentNullException(nameof(systemConfigurationSaveService));
    }

    #endregion Constructors


    #region Interface ISaveConfigurationService
    public void Save(DataConfirmationSystemConfiguration configuration)
    {
        // Component id and key come from Signatures, so every save of this type addresses the same
        // stored setting.
        _systemConfigurationSaveService.AddOrUpdateSystemConfiguration(Signatures.ConfigurationComponentIdSystemConfiguration, Signatures.ConfigurationSettingDataConfirmationSystemConfiguration, configuration);
    }

    #endregion Interface ISaveConfigurationService

}
