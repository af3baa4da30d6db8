/*
 * Saves the report configuration by forwarding it to the generic system configuration saver under
 * a fixed component id and the paper format setting key. The saver's result tuple is not passed
 * on, since Save returns nothing.
 */
using System;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.SystemConfigurationManagement.Contracts.Services;
using QuareVel.SystemConfigurationManagement.Model;

namespace QuareVel.SystemConfigurationManagement.Services;

internal class SaveReportSystemConfigurationService : ISaveConfigurationService<ReportConfiguration>
{
    private readonly ISaveSystemConfigurationService<ReportConfiguration> _systemConfigurationSaveService;

    #region Constructors

    /// <summary>
    /// A null saver throws ArgumentNullException at construction.
    /// </summary>
    public SaveReportSystemConfigurationService(
        ISaveSystemConfigurationService<ReportConfiguration> systemConfigurationSaveService)
    {
        _systemConfigurationSaveService = systemConfigurationSaveService ?? throw new ArgumentNullException(nameof(systemConfigurationSaveService));
    }

    #endregion Constructors


    #region Interface ISaveConfigurationService
    public void Save(ReportConfiguration configuration)
    {
        // This uses the same component id as the data confirmation setting but a different key, so
        // the two are stored as separate rows.
        _systemConfigurationSaveService.AddOrUpdateSystemConfiguration(Signatures.ConfigurationComponentIdSystemConfiguration, Signatures.ConfigurationSettingReportMangementPaperFormat, configuration);
    }

    #endregion Interface ISaveConfigurationService

}
