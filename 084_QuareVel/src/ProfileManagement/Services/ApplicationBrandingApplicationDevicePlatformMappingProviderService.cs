using QuareVel.ApplicationManagement.Model;
using QuareVel.ProfileManagement.Contracts.Services;

namespace QuareVel.ProfileManagement.Services;

/// <summary>
/// A service that provides a mapping between application branding and application device platform values.
/// </summary>
internal class ApplicationBrandingApplicationDevicePlatformMappingProviderService : IProvideApplicationBrandingApplicationDevicePlatformMappingService<ApplicationBranding, ApplicationDevicePlatform>
{
}
