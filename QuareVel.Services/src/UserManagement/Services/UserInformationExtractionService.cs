using QuareVel.UserManagement.Contracts.Services;
using QuareVel.UserManagement.Model;

namespace QuareVel.UserManagement.Services
{
    /// <summary>
    /// Implements a service which is used for extracting user related information from users.
    /// </summary>
    internal class UserInformationExtractionService : IExtractUserInformationService
    {
        #region IExtractUserInformationService Members

        /// <summary>
        /// Gets the first and last name of the user.
        /// </summary>
        /// <param name="user">The user.</param>
        /// <returns>The first and last name of the user based on the user type or an empty <see cref="string"/> if it cannot be determined.</returns>
        public string GetName(User user)
        {
            // Display name rule: Surname "Doe" with Forename "Jane" gives "Doe, Jane". A surname
            // without a forename gives the surname alone. Without a surname the login name is
            // returned, even when a forename exists.
            if (!string.IsNullOrWhiteSpace(user.Surname))
            {
                if (!string.IsNullOrWhiteSpace(user.Forename))
                {
                    return user.Surname + ", " + user.Forename;
                }

                // Return last name
                return user.Surname ?? string.Empty;
            }

            // In case we have an administrative user, return the user loginname as name
            return user.LoginName;
        }

        #endregion
    }
}
