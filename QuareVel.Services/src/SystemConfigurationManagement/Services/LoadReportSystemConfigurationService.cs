/*
 * Loads the report configuration through the generic system configuration loader and fills in a
 * default report logo when the loaded configuration has none.
 */
using QuareVel.Configuration.Contracts.Services;
using QuareVel.SystemConfigurationManagement.Contracts.Services;
using QuareVel.SystemConfigurationManagement.Model;

namespace QuareVel.SystemConfigurationManagement.Services;

internal class LoadReportSystemConfigurationService : ILoadConfigurationService<ReportConfiguration>
{
    private readonly ILoadSystemConfigurationService<ReportConfiguration> _systemConfigurationLoadService;

    private readonly IProvideDefaultReportLogoService _defaultReportLogoProviderService;

    public LoadReportSystemConfigurationService(
        ILoadSystemConfigurationService<ReportConfiguration> systemConfigurationLoadService,
        IProvideDefaultReportLogoService defaultReportLogoProviderService)
    {
        _systemConfigurationLoadService = systemConfigurationLoadService ?? throw new ArgumentNullException(nameof(systemConfigurationLoadService));
        _defaultReportLogoProviderService = defaultReportLogoProviderService ?? throw new ArgumentNullException(nameof(defaultReportLogoProviderService));
    }
    
    public ReportConfiguration Load()
    {
        // With the database loader, a missing entry comes back as new ReportConfiguration(), so
        // the result is not null there.
        var reportConfigurations = _systemConfigurationLoadService.Load(Signatures.ConfigurationComponentIdSystemConfiguration, Signatures.ConfigurationSettingReportMangementPaperFormat);

        // Only a null logo is replaced, for example when no row is stored and the fresh instance
        // has no logo; a logo that was saved is kept as is.
        if (reportConfigurations.ReportLogo == null)
        {
            reportConfigurations.ReportLogo = _defaultReportLogoProviderService.Get();
        }
        
        return reportConfigurations;
    }
}
