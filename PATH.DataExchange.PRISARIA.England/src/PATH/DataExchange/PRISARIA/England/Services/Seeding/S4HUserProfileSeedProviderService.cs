/*
 * Builds the S4H profile seed on top of the factory default seed. The factory profiles and
 * permissions are copied into lists, then two further profiles are appended. Each is cloned from a
 * factory profile under a new id and name, together with all of that profile's permission
 * associations. The culture reaches only the factory seed; the added names are fixed English text.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using PATH.DataExchange.PRISARIA.England.Model;
using QuareVel.IoC.Contracts.Services;
using QuareVel.ProfileManagement.Contracts.Services;
using QuareVel.ProfileManagement.Model;

namespace PATH.DataExchange.PRISARIA.England.Services.Seeding;

/// <summary>
/// Seeds the profiles of an S4H installation: the factory default profiles, and the standard
/// local administrator and senior screener profiles with the permissions of the factory
/// administrator and screener.
/// </summary>
internal class S4HUserProfileSeedProviderService : IProvideUserProfileSeedsService
{
    private readonly ITypeResolverService _typeResolverService;

    public S4HUserProfileSeedProviderService(ITypeResolverService typeResolverService)
    {
        _typeResolverService = typeResolverService ?? throw new ArgumentNullException(nameof(typeResolverService));
    }

    public (IEnumerable<UserProfile>, IEnumerable<ProfileAccessPermissionAssociation>) GetSeed(CultureInfo cultureInfo)
    {
        // The factory seed is resolved under its own key. That key must not resolve back to this
        // class, or GetSeed would call itself without end.
        var (factoryProfiles, factoryPermissions) = _typeResolverService
            .Resolve<IProvideUserProfileSeedsService>(QuareVel.Signatures.FactoryDefaultSettings).GetSeed(cultureInfo);
        var profiles = factoryProfiles.ToList();
        var permissions = factoryPermissions.ToList();

        AddCopy(QuareVel.Signatures.AdministrativeProfileId, S4HSignatures.StandardLocalAdminProfileId, "Local Administrator",
            QuareVel.Signatures.LocalAdminUserProfileHierarchyLevelId);
        AddCopy(QuareVel.Signatures.StandardUserProfileId, S4HSignatures.SeniorScreenerProfileId, "Senior Screener",
            QuareVel.Signatures.SeniorScreenerUserProfileHierarchyLevelId);
        return (profiles, permissions);

        void AddCopy(Guid sourceId, Guid id, string name, Guid hierarchyLevelId)
        {
            // If the source profile is missing, the copy is still added with no description, no
            // hierarchy level and no permissions. A hierarchy level is set only when the source
            // has one.
            var source = profiles.FirstOrDefault(p => p.Id == sourceId);
            profiles.Add(new UserProfile
            {
                Id = id,
                Name = name,
                Description = source?.Description,
                UserProfileHierarchyLevelId = source?.UserProfileHierarchyLevelId == null ? null : hierarchyLevelId
            });
            // ToList takes the source's associations before AddRange appends to that same list,
            // which would otherwise throw because the list changes during enumeration. For
            // example, five source associations give five copies under the new id.
            permissions.AddRange(permissions.Where(p => p.ProfileId == sourceId).ToList().Select(p => new ProfileAccessPermissionAssociation
            {
                ProfileId = id,
                AccessPermissionId = p.AccessPermissionId,
                AccessPermissionFlag = p.AccessPermissionFlag
            }));
        }
    }
}
