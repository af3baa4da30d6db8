/*
 * Gets profile permission categories for a branding, which is a contravariant value-type
 * parameter.
 */
using QuareVel.ProfileManagement.Model;

namespace QuareVel.ProfileManagement.Contracts.Services;

public interface IProvideProfilePermissionCategoriesService<in TBranding> where TBranding : struct
{
    IEnumerable<ProfilePermissionCategory> GetPermissionCategories(TBranding branding);
}
