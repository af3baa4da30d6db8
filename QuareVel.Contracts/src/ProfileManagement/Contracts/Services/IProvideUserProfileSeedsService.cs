/*
 * Supplies seed profiles and their access permission associations together as one tuple for a
 * CultureInfo.
 */
using System.Globalization;
using QuareVel.ProfileManagement.Model;

namespace QuareVel.ProfileManagement.Contracts.Services;

public interface IProvideUserProfileSeedsService
{
    (IEnumerable<UserProfile>, IEnumerable<ProfileAccessPermissionAssociation>) GetSeed(
        CultureInfo cultureInfo);
}
