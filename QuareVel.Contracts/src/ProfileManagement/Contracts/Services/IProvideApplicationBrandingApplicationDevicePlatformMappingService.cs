/*
 * Maps a branding value to a sequence of platforms; both type parameters are value types, with
 * branding contravariant and platform covariant.
 */
namespace QuareVel.ProfileManagement.Contracts.Services;

public interface IProvideApplicationBrandingApplicationDevicePlatformMappingService<in TBranding, out TPlatform>
    where TBranding : struct
    where TPlatform : struct
{
    IEnumerable<TPlatform> GetPlatforms(TBranding applicationBranding);
}
