using QuareVel.ApplicationManagement.Model;
using QuareVel.ProfileManagement.Contracts.Services;

namespace QuareVel.ProfileManagement.Services;

/// <summary>
/// A service that provides a mapping between application branding and application device platform values.
/// </summary>
internal class ApplicationBrandingApplicationDevicePlatformMappingProviderService : IProvideApplicationBrandingApplicationDevicePlatformMappingService<ApplicationBranding, ApplicationDevicePlatform>
{
    /// <summary>
    /// The platforms that have a permission categories provider registered in
    /// DependencyRegistrationProfileManagement; every branding manages all of them.
    /// </summary>
    private static readonly ApplicationDevicePlatform[] ManagedPlatforms =
    [
        ApplicationDevicePlatform.Algo7i,
        ApplicationDevicePlatform.AccuScreen,
        ApplicationDevicePlatform.QScreen,
        ApplicationDevicePlatform.Sentiero,
        ApplicationDevicePlatform.AudX_NavPro
    ];

    public IEnumerable<ApplicationDevicePlatform> GetPlatforms(ApplicationBranding applicationBranding) => ManagedPlatforms;
}
