/*
 * Supplies the user management configuration seed with fixed values and does not read the
 * initialization configuration.
 */
using QuareVel.ApplicationManagement.Model;
using QuareVel.PatientManagement.Contracts.Services.Seeding;
using QuareVel.UserManagement.Model;

namespace PATH.DataExchange.PRISARIA.England.Services.Seeding;

/// <see cref="IProvideComponentSeedService{T}" />
internal class S4HUserManagementConfigurationComponentSeedProviderService : IProvideComponentSeedService<UserManagementConfiguration>
{
    /// <inheritdoc />
    public UserManagementConfiguration Get(ApplicationInitializationConfiguration applicationInitializationConfiguration)
    {
        // User management is active with medium password complexity, and users and permissions are
        // transferred to the device. No user logs in automatically, failed logins are capped at 3,
        // and the locking span is 15 × 60 × 1000 = 900000 ms.
        return new UserManagementConfiguration
        {
            IsUserManagementActive = true,
            MaximumFailedLogins = 3,
            PasswordComplexity = PasswordComplexity.Medium,
            TransferUsersAndPermissionsToDevice = true,
            AutoLoginUserId = null,
            UserAccountLockingTimeSpanMs = 15 * 60 * 1000 // 15 minutes
        };
    }
}
