/*
 * Persists the data exchange favorite configuration through the system configuration layer, so
 * code that knows only the generic save contract can store it.
 */
namespace QuareVel.DataExchangeManagement.Services;

using System;

using global::QuareVel.Configuration.Contracts.Services;
using global::QuareVel.DataExchangeManagement.Model;
using global::QuareVel.SystemConfigurationManagement.Contracts.Services;

internal class SaveDataExchangeFavoriteSystemConfigurationService : ISaveConfigurationService<DataExchangeFavoriteSystemConfiguration>
{
    private readonly ISaveSystemConfigurationService<DataExchangeFavoriteSystemConfiguration> _systemConfigurationSaveService;

    public SaveDataExchangeFavoriteSystemConfigurationService(ISaveSystemConfigurationService<DataExchangeFavoriteSystemConfiguration> systemConfigurationLoadService)
    {
        _systemConfigurationSaveService = systemConfigurationLoadService ?? throw new ArgumentNullException(nameof(systemConfigurationLoadService));
    }

    public void Save(DataExchangeFavoriteSystemConfiguration configuration)
    {
        // The component id and configuration key are fixed constants, so every save targets the
        // same system configuration entry and callers never pass identifiers.
        _systemConfigurationSaveService.AddOrUpdateSystemConfiguration(Signatures.ConfigurationComponentIdSystemConfiguration, Signatures.DataExchangeFavoriteSystemConfiguration, configuration);
    }
}
