/*
 * Builds the user information that authentication keeps after a login. Create validates the
 * authorization DTO and the timestamp, then turns the profile's access-permission associations
 * into a permission-to-flag map. It looks up the user by ID to get a name through the extraction
 * service, and passes these values with the DTO fields into AuthenticationUserInformation.
 */
using System;
using System.Linq;
using QuareVel.DataAccessLayer.Contracts.ProfileManagement.Services.AccessPermissionAssociations;
using QuareVel.ProfileManagement.Model;
using QuareVel.UserManagement.Contracts.Services;
using QuareVel.UserManagement.Model;
using QuareVel.UserManagement.Model.Authentication;

namespace QuareVel.UserManagement.Services.Authentication.Helper
{
    public class AuthenticationInformationCreationService
    {
        private readonly ILoadAccessPermissionAssociationsDataAccessService _loadAccessPermissionAssociationsService;
        private readonly ILoadUserListService _loadUserListService;
        private readonly IExtractUserInformationService _extractUserInformationService;

        public AuthenticationInformationCreationService(ILoadAccessPermissionAssociationsDataAccessService loadAccessPermissionAssociationsService, ILoadUserListService loadUserListService, IExtractUserInformationService extractUserInformationService)
        {
            _loadAccessPermissionAssociationsService = loadAccessPermissionAssociationsService ?? throw new ArgumentNullException(nameof(loadAccessPermissionAssociationsService));
            _loadUserListService = loadUserListService ?? throw new ArgumentNullException(nameof(loadUserListService));
            _extractUserInformationService = extractUserInformationService ?? throw new ArgumentNullException(nameof(extractUserInformationService));
        }

        /// <summary>
        /// The DTO must be non-null, the timestamp must differ from DateTime.MinValue, and
        /// ProfileId must be set and non-empty. Otherwise an argument exception is thrown before
        /// any data is loaded.
        /// </summary>
        public AuthenticationUserInformation Create(Dto.UserManagement.DtoAuthorizationInformation dtoAuthorizationInformation, DateTime loginTimeStamp)
        {
            if (dtoAuthorizationInformation == null) throw new ArgumentNullException(nameof(dtoAuthorizationInformation));
            if (loginTimeStamp == DateTime.MinValue) throw new ArgumentOutOfRangeException(nameof(loginTimeStamp));
            // For a null ProfileId the comparison with Guid.Empty is false, so the null check
            // after it is what catches that case.
            if (dtoAuthorizationInformation.ProfileId == Guid.Empty || dtoAuthorizationInformation.ProfileId == null) throw new ArgumentOutOfRangeException("ProfileId");

            // Null associations are dropped before building the map. ToDictionary throws
            // ArgumentException if two associations share an AccessPermissionId.
            var privilegeMap = _loadAccessPermissionAssociationsService.Load(dtoAuthorizationInformation.ProfileId.Value).Where(x => x != null).ToDictionary(x => x.AccessPermissionId, x => x.AccessPermissionFlag);
            // Stays an empty string in this method and is passed as is into the result.
            var userDisplayName = string.Empty;

            // Looks up a single user by ID. A failed result or an empty entity list leaves user
            // null.
            var getUserResult = _loadUserListService.LoadByIds(new[] { dtoAuthorizationInformation.UserId });

            User user = null;

            if (getUserResult.IsOperationSuccessful)
            {
                user = getUserResult.Entities.FirstOrDefault();
            }

            string name = null;

            // With no user found, name stays null and is passed on as null.
            if (user != null)
                name = _extractUserInformationService.GetName(user);

            // Login name, language and profile name default to empty strings when null; for
            // example, a null LoginName becomes "". The name argument gets no such default.
            return new AuthenticationUserInformation(dtoAuthorizationInformation.UserId,
                dtoAuthorizationInformation.LoginName ?? string.Empty,
                name,
                dtoAuthorizationInformation.Language ?? string.Empty,
                loginTimeStamp,
                userDisplayName,
                dtoAuthorizationInformation.ProfileId.Value,
                dtoAuthorizationInformation.ProfileName ?? string.Empty,
                privilegeMap,
                dtoAuthorizationInformation.UserProfileHierarchyLevel);
        }
    }
}
