/*
 * Extension helpers that build and trim lists of profile-to-permission associations for seeding.
 * New associations are always created enabled, and only for permission ids present in the given
 * available set. Adding all available permissions replaces the list's previous content, while
 * removal takes out at most one matching entry per call.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using QuareVel.ProfileManagement.Model;

namespace QuareVel
{
    namespace ProfileManagement.Services.Seeds
    {
        internal static class HelperExtensions
        {
            public static void AddProfileAccessPermissionIfAvailable(
                this List<ProfileAccessPermissionAssociation> profilePermissionAssociations,
                HashSet<Guid> availablePermissions,
                Guid profileId,
                Guid accessPermissionId
                )
            {
                // Ids absent from the available set are skipped without error; an id already in
                // the list is not checked for, so calling twice with the same id adds it twice.
                if (availablePermissions.Contains(accessPermissionId))
                {
                    profilePermissionAssociations.Add(new ProfileAccessPermissionAssociation
                    {
                        ProfileId = profileId,
                        AccessPermissionId = accessPermissionId,
                        AccessPermissionFlag = true
                    });
                }

            }

            public static void RemoveProfileAccessPermissionIfAvailable(
                this List<ProfileAccessPermissionAssociation> profilePermissionAssociations,
                Guid accessPermissionId
                )
            {
                // Only the first association with a matching permission id is removed; null
                // entries are skipped by the null-conditional access, and when nothing matches the
                // list is left unchanged.
                var permAssoc = profilePermissionAssociations.FirstOrDefault(pa => pa?.AccessPermissionId == accessPermissionId);

                if (permAssoc is not null)
                    _ = profilePermissionAssociations.Remove(permAssoc);

            }

            public static void AddAllProfileAccessPermissionsIfAvailable(
                this List<ProfileAccessPermissionAssociation> profilePermissionAssociations,
                HashSet<Guid> availablePermissions,
                Guid profileId
                )
            {
                // Earlier content is discarded first, so the list ends up holding exactly one
                // enabled association per id in the set; every id passes the availability check
                // because it is taken from that same set.
                profilePermissionAssociations.Clear();

                foreach (var availablePermission in availablePermissions)
                {
                    profilePermissionAssociations.AddProfileAccessPermissionIfAvailable(availablePermissions, profileId, availablePermission);
                }

            }

        }
    }
}
