/*
 * Builds AuthenticationResultInformation values for each login outcome: success, unknown user,
 * corrupt account, locked account and bad credentials. Each method sets the result code, login
 * name and user ID, and fills only the extra slots its case needs, with null in the rest. The
 * fourth and fifth slots hold failed and remaining login counts, the sixth and seventh hold lock
 * timestamp and remaining lock time, and the last holds language.
 */
using System;
using QuareVel.UserManagement.Model.Authentication;

namespace QuareVel.UserManagement.Services.Authentication.Helper
{
    internal class AuthenticationResultInformationCreationService
    {
        /// <summary>
        /// The DTO is dereferenced without a null check, as in every DTO-taking method here, so
        /// callers must pass a non-null value.
        /// </summary>
        public AuthenticationResultInformation CreateSuccessfully(Dto.UserManagement.DtoAuthorizationInformation dtoAuthorizationInformation)
        {
            return new AuthenticationResultInformation(AuthenticationResult.Successfully,
                dtoAuthorizationInformation.LoginName,
                dtoAuthorizationInformation.UserId,
                null, null, null, null,
                dtoAuthorizationInformation.Language);
        }

        /// <summary>
        /// Takes the login name and an optional user ID directly because no authorization DTO
        /// exists for an unknown user. Language is therefore null.
        /// </summary>
        public AuthenticationResultInformation CreateNotExistingUser(string loginName, Guid? userId)
        {
            return new AuthenticationResultInformation(AuthenticationResult.BadUserOrPassword,
                loginName,
                userId,
                null, null, null, null, null);
        }

        /// <summary>
        /// Reports only the corrupt-account code with identity and language; every count and lock
        /// slot is null.
        /// </summary>
        public AuthenticationResultInformation CreateCorruptUserAccount(Dto.UserManagement.DtoAuthorizationInformation dtoAuthorizationInformation)
        {
            return new AuthenticationResultInformation(AuthenticationResult.FailureUserAccountCorrupt,
                dtoAuthorizationInformation.LoginName,
                dtoAuthorizationInformation.UserId,
                null, null, null, null,
                dtoAuthorizationInformation.Language);
        }

        /// <summary>
        /// Only this method fills the lock slots, with the DTO's UserLockTimeStamp and the caller's
        /// remainingLockTime, which may be null.
        /// </summary>
        public AuthenticationResultInformation CreateUserAccountLocked(Dto.UserManagement.DtoAuthorizationInformation dtoAuthorizationInformation, int? remainingLockTime)
        {
            return new AuthenticationResultInformation(AuthenticationResult.UserAccountIsLocked,
                dtoAuthorizationInformation.LoginName,
                dtoAuthorizationInformation.UserId,
                null, null,
                dtoAuthorizationInformation.UserLockTimeStamp,
                remainingLockTime,
                dtoAuthorizationInformation.Language);
        }

        /// <summary>
        /// Reports BadUserOrPassword, as for an unknown user, rather than a separate bad-password result, so callers
        /// cannot tell the two apart by result code; only this variant carries failed and remaining
        /// login counts.
        /// </summary>
        public AuthenticationResultInformation CreateBadUserNameOrPassword(Dto.UserManagement.DtoAuthorizationInformation dtoAuthorizationInformation, int failedLogins, int remainingLogins)
        {
            // The counts fill the fourth and fifth slots, which the lock method leaves null, while
            // the lock slots stay null here.
            var returnValue = new AuthenticationResultInformation(AuthenticationResult.BadUserOrPassword,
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
