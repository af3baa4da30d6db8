/*
 * Writes the global pick-list import information to system configuration, adding the entry if it
 * is missing and updating it otherwise.
 */
namespace QuareVel.DataExchange.HiTrack.Csv.Services.Configuration;

using QuareVel.Configuration.Contracts.Services;
using QuareVel.DataExchange.HiTrack.Csv.Contracts.Model;
using QuareVel.SystemConfigurationManagement.Contracts.Services;
using System;

internal class SaveHiTrackPickListInformationService : ISaveConfigurationService<HiTrackPickListImportInformation>
{
    #region Fields

    private readonly ISaveSystemConfigurationService<HiTrackPickListImportInformation> _systemConfigurationSaveService;

    #endregion

    #region Constructor

    public SaveHiTrackPickListInformationService(ISaveSystemConfigurationService<HiTrackPickListImportInformation> systemConfigurationSaveService)
    {
        _systemConfigurationSaveService = systemConfigurationSaveService ?? throw new ArgumentNullException(nameof(systemConfigurationSaveService));
    }

    #endregion

    #region Methods

    public void Save(HiTrackPickListImportInformation configuration)
    {
        // The component id and setting name are read from LoadHiTrackPickListInformationService,
        // so this Save and that service's Load always address the same entry, whatever those
        // fields hold.
        _systemConfigurationSaveService.AddOrUpdateSystemConfiguration(LoadHiTrackPickListInformationService.TrackingSystemComponentId, 
            LoadHiTrackPickListInformationService.ConfigurationSettingHiTrackPickListImportInformation,
            configuration);
    }

    #endregion
}
