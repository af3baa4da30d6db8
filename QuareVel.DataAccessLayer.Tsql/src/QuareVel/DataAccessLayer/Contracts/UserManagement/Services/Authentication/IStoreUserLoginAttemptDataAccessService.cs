using QuareVel.UserManagement.Model.Authentication;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.DataAccessLayer.Contracts.UserManagement.Services.Authentication
{
    // ######################################################################
    /// <summary>
    /// This <see langword="interface"/> defines methods to store the result of a sign-in attempt.
    /// </summary>
    // ######################################################################
    public interface IStoreUserLoginAttemptDataAccessService
    {
        // ######################################################################
        /// <summary>
        /// This method stores the failed-login count and lock time stamp of a sign-in attempt and returns whether it was stored.
        /// </summary>
        // ######################################################################
        bool TryStoreLoginAttempt(AuthenticationResultInformation authenticationResultInformation);

        // ######################################################################
        /// <summary>
        /// This method stores the failed-login count and lock time stamp of a sign-in attempt and returns whether it was stored asynchronously.
        /// </summary>
        // ######################################################################
        Task<bool> TryStoreLoginAttemptAsync(AuthenticationResultInformation authenticationResultInformation, CancellationToken cancellationToken);
    }
}
