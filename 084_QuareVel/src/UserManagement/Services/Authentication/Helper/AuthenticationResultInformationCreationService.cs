using System;
using QuareVel.UserManagement.Model.Authentication;

namespace QuareVel.UserManagement.Services.Authentication.Helper
{
    /// <summary>
    /// Maps each login outcome to a result object; the four nullable middle arguments are filled
    /// only by outcomes that use them.
    /// </summary>
    internal class AuthenticationResultInformationCreationService
    {
        public AuthenticationResultInformation CreateSuccessfully(Dto.UserManagement.DtoAuthorizationInformation dtoAuthorizationInformation)
        {
            return new AuthenticationResultInformation(AuthenticationResult.LoginSucceeded,
                dtoAuthorizationInformation.LoginName,
                dtoAuthorizationInformation.UserId,
                null, null, null, null,
                dtoAuthorizationInformation.Language);
        }

        public AuthenticationResultInformation CreateNotExistingUser(string loginName, Guid? userId)
        {
            return new AuthenticationResultInformation(AuthenticationResult.ErrorNotExistingUser,
                loginName,
                userId,
                null, null, null, null, null);
        }

        public AuthenticationResultInformation CreateCorruptUserAccount(Dto.UserManagement.DtoAuthorizationInformation dtoAuthorizationInformation)
        {
            return new AuthenticationResultInformation(AuthenticationResult.CorruptUserAccount,
                dtoAuthorizationInformation.LoginName,
                dtoAuthorizationInformation.UserId,
                null, null, null, null,
                dtoAuthorizationInformation.Language);
        }

        /// <summary>
        /// Only the locked outcome carries the lock timestamp and the remaining lock time.
        /// </summary>
        public AuthenticationResultInformation CreateUserAccountLocked(Dto.UserManagement.DtoAuthorizationInformation dtoAuthorizationInformation, int? remainingLockTime)
        {
            return new AuthenticationResultInformation(AuthenticationResult.AccountLocked,
                dtoAuthorizationInformation.LoginName,
                dtoAuthorizationInformation.UserId,
                null, null,
                dtoAuthorizationInformation.UserLockTimeStamp,
                remainingLockTime,
                dtoAuthorizationInformation.Language);
        }

        /// <summary>
        /// Reports ErrorNotExistingUser rather than a separate bad-password result, so callers
        /// cannot tell the two apart by result code; only this variant carries failed and remaining
        /// login counts.
        /// </summary>
        public AuthenticationResultInformation CreateBadUserNameOrPassword(Dto.UserManagement.DtoAuthorizationInformation dtoAuthorizationInformation, int failedLogins, int remainingLogins)
        {
            var returnValue = new AuthenticationResultInformation(AuthenticationResult.ErrorNotExistingUser,
                dtoAuthorizationInformation.LoginName,
                dtoAuthorizationInformation.UserId,
                failedLogins,
                remainingLogins,
                null, null,
                dtoAuthorizationInformation.Language);

            return returnValue;
        }
    }
}
