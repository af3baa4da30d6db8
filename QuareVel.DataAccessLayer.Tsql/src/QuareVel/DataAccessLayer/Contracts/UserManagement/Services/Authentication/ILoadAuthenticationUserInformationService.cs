using System.Collections.Generic;
using QuareVel.Dto.UserManagement;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.DataAccessLayer.Contracts.UserManagement.Services.Authentication
{
    // ######################################################################
    /// <summary>
    /// This <see langword="interface"/> defines methods to load the sign-in information of active users.
    /// </summary>
    // ######################################################################
    public interface ILoadAuthenticationUserInformationService
    {
        // ######################################################################
        /// <summary>
        /// This method loads the sign-in information of the active users with the given login name.
        /// </summary>
        // ######################################################################
        IEnumerable<DtoAuthorizationInformation> GetByLoginName(string loginName);

        // ######################################################################
        /// <summary>
        /// This method loads the sign-in information of the active users with the given login name asynchronously.
        /// </summary>
        // ######################################################################
        Task<IEnumerable<DtoAuthorizationInformation>> GetByLoginNameAsync(string loginName, CancellationToken cancellationToken);

        // ######################################################################
        /// <summary>
        /// This method loads the sign-in information of the active user with the given ID.
        /// </summary>
        // ######################################################################
        DtoAuthorizationInformation GetByUserId(Guid userId);

        // ######################################################################
        /// <summary>
        /// This method loads the sign-in information of the active user with the given ID asynchronously.
        /// </summary>
        // ######################################################################
        Task<DtoAuthorizationInformation> GetByUserIdAsync(Guid userId, CancellationToken cancellationToken);
    }
}
