using QuareVel.DataAccessLayer.Contracts.DatabaseUpdate;
using QuareVel.IoC.Contracts.Services;

namespace QuareVel.DataAccessLayer.Tsql.DatabaseUpdate;

/// <summary>
/// Holds the methods to register or unregister IoC services for <see cref="DatabaseUpdate"/>
/// </summary>
///
internal static class DependencyRegistrationDatabaseUpdateDataAccessLayer
{
    /// <summary>
    /// Registers all <see cref="IProvideRunDatabaseUpdateDataAccessService"/>.
    /// </summary>
    ///
    public static void RegisterDatabaseSynchronizationManagementServices(ITypeRegistrationService typeRegistrationService)
    {
        if (typeRegistrationService == null)
        {
            throw new ArgumentNullException(nameof(typeRegistrationService));
        }

        // "TryRegister" suggests that an existing registration for this interface takes
        // precedence, and the service lives for one lifetime scope.
        typeRegistrationService
            .TryRegisterTypeAsLifetimeScope<IProvideRunDatabaseUpdateDataAccessService, RunDatabaseUpdateDataAccessProviderService>();
    }
}
