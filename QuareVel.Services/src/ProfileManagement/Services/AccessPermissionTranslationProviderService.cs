using System;
using QuareVel.ProfileManagement.Contracts.Services;
using QuareVel.ResourceManagement.Contracts.Services;

namespace QuareVel.ProfileManagement.Services
{
    /// <summary>
    /// A service that provides translations for access permission.
    /// </summary>
    internal class AccessPermissionTranslationProviderService : IProvideAccessPermissionTranslationService
    {
        private readonly IProvideStaticResourcesService _staticResourcesProviderService;
        /// <summary>
        /// All permission resource keys share this prefix. For example, an ID of
        /// 00000000-0000-0000-0000-000000000001 gives
        /// "ProfilePermission_00000000-0000-0000-0000-000000000001.Name".
        /// </summary>
        private readonly string _profilePermissionResourcePrefix = "ProfilePermission";

        /// <summary>
        /// Initializes a new instance of the <see cref="AccessPermissionTranslationProviderService"/> class.
        /// </summary>
        /// <param name="staticResourcesProviderService">The service that provides access to static resources.</param>
        public AccessPermissionTranslationProviderService(IProvideStaticResourcesService staticResourcesProviderService)
        {
            _staticResourcesProviderService = staticResourcesProviderService ?? throw new ArgumentNullException(nameof(staticResourcesProviderService));
        }

        /// <inheritdoc cref="IProvideAccessPermissionTranslationService.GetName(System.Guid)"/>
        public string GetName(Guid accessPermissionId)
        {
            // TryGet is used so that a missing translation yields null instead of an exception,
            // which leaves the fallback to the caller.
            if (_staticResourcesProviderService.TryGet(GetAccessPermissionNameResourceKey(accessPermissionId), out string name)) {
                return name;
            }

            // Returning null by purpose to indicate that the name for the resource wasn't found.
            return null;
        }

        /// <inheritdoc cref="IProvideAccessPermissionTranslationService.GetDescription(System.Guid)"/>
        public string GetDescription(Guid accessPermissionId)
        {
            if (_staticResourcesProviderService.TryGet(GetAccessPermissionDescriptionResourceKey(accessPermissionId), out string description)) {
                return description;
            }

            // Returning null by purpose to indicate that the description for the resource wasn't found.
            return null;
        }

        /// <summary>
        /// Gets the access permission name resource key for a specific access permission identifier.
        /// </summary>
        /// <param name="accessPermissionId">The unique identifier for the access permission.</param>
        /// <returns>The access permission name resource key.</returns>
        private string GetAccessPermissionNameResourceKey(Guid accessPermissionId) => $"{_profilePermissionResourcePrefix}_{accessPermissionId}.Name";

        /// <summary>
        /// Gets the access permission description resource key for a specific access permission identifier.
        /// </summary>
        /// <param name="accessPermissionId">The unique identifier for the access permission.</param>
        /// <returns>The access permission description resource key.</returns>
        private string GetAccessPermissionDescriptionResourceKey(Guid accessPermissionId) => $"{_profilePermissionResourcePrefix}_{accessPermissionId}.Description";
    }
}
