/*
 * Loads the global pick-list import information from system configuration, using a fixed component
 * id and a setting name taken from the type name.
 */
namespace QuareVel.DataExchange.HiTrack.Csv.Services.Configuration;

using QuareVel.Configuration.Contracts.Services;
using QuareVel.DataExchange.HiTrack.Csv.Contracts.Model;
using QuareVel.SystemConfigurationManagement.Contracts.Services;
using System;

internal class LoadHiTrackPickListInformationService : ILoadConfigurationService<HiTrackPickListImportInformation>
{
    /// <summary>
    /// SaveHiTrackPickListInformationService.Save uses this same component id, so the load and the
    /// save address one entry.
    /// </summary>
    internal static Guid TrackingSystemComponentId = Signatures.ConfigurationComponentIdSystemConfiguration;

    /// <summary>
    /// The value is "HiTrackPickListImportInformation". HiTrackConfigurationService also uses this
    /// name but pairs it with a setting id as the component id, which keeps per-setting checksums
    /// apart from this global entry.
    /// </summary>
    internal static readonly string ConfigurationSettingHiTrackPickListImportInformation = nameof(HiTrackPickListImportInformation);

    #region Fields

    private readonly ILoadSystemConfigurationService<HiTrackPickListImportInformation> _systemConfigurationLoadService;

    #endregion

    #region Constructor

    public LoadHiTrackPickListInformationService(ILoadSystemConfigurationService<HiTrackPickListImportInformation> systemConfigurationLoadService)
    {
        _systemConfigurationLoadService = systemConfigurationLoadService ?? throw new ArgumentNullException(nameof(systemConfigurationLoadService));
    }

    #endregion

    #region Methods

    public HiTrackPickListImportInformation Load()
    {
        return _systemConfigurationLoadService.Load(TrackingSystemComponentId, ConfigurationSettingHiTrackPickListImportInformation);
    }

    #endregion
}
