/*
 * Supplies seed hierarchy levels for the given CultureInfo, with no other input.
 */
using System.Globalization;
using QuareVel.ProfileManagement.Model;

namespace QuareVel.ProfileManagement.Contracts.Services;

public interface IProvideUserProfileHierarchyLevelSeedsService
{
    IEnumerable<UserProfileHierarchyLevel> GetSeed(CultureInfo cultureInfo);
}
