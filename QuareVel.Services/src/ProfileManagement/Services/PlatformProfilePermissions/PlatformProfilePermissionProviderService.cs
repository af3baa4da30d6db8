/*
 * Turns the category catalog of the platform provider it is given into a flat list of distinct
 * permission Guids, keeping no data of its own and re-reading the provider on every call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuareVel.ProfileManagement.Contracts.Services;
using QuareVel.ProfileManagement.Contracts.Services.ProfileAccessPermissions;

namespace QuareVel.ProfileManagement.Services.PlatformProfilePermissions;

internal class PlatformProfilePermissionProviderService : IProvidePlatformProfilePermissionsService
{
    #region - Fields -

    private readonly IProvideApplicationPlatformProfilePermissionCategoriesService _platformProfileCategoriesProviderService;

    #endregion

    #region - Constructor -

    public PlatformProfilePermissionProviderService(IProvideApplicationPlatformProfilePermissionCategoriesService platformProfileCategoriesProviderService)
    {
        // Fails at construction on a null provider, so GetAll never needs to check it.
        _platformProfileCategoriesProviderService = platformProfileCategoriesProviderService ?? throw new ArgumentNullException(nameof(platformProfileCategoriesProviderService));
    }

    #endregion

    #region - IProvidePlatformProfilePermissionsService-Members -

    public IEnumerable<Guid> GetAll()
    {
        var allPermissionCategories = _platformProfileCategoriesProviderService.GetAll();

        // Drops null permission entries but not null Permissions lists. Repeated Guids collapse:
        // 47 QScreen entries give at most 47 ids. ToList builds a new list on each call.
        var result = allPermissionCategories.SelectMany(ap => ap.Permissions).Where(x => x is not null).Select(x => x.Id).Distinct().ToList();

        return result;
    }

    #endregion
}
