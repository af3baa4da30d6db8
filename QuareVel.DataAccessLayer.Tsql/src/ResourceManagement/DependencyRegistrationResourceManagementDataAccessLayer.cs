/*
 * Registers five resource-set data access services with the type registration service. Each one is
 * a lifetime-scope mapping from a contract to its Tsql implementation.
 */
using QuareVel.DataAccessLayer.Contracts.ResourceManagement;
using QuareVel.DataAccessLayer.Contracts.ResourceManagement.Services;
using QuareVel.IoC.Contracts.Services;

namespace QuareVel.DataAccessLayer.Tsql.ResourceManagement;

internal static class DependencyRegistrationResourceManagementDataAccessLayer
{
    public static void RegisterResourceManagementServices(
        ITypeRegistrationService typeRegistrationService)
    {
        // A null registration service is rejected before any registration is attempted, so a call
        // that fails here leaves no partial set of mappings behind.
        if (typeRegistrationService == null)
        {
            throw new
                ArgumentNullException(nameof(typeRegistrationService));
        }

        // The five registrations do not depend on one another; each pairs one contract interface
        // with its implementing class.
        typeRegistrationService
            .TryRegisterTypeAsLifetimeScope
                <ILoadResourceSetListDataAccessService,
                    ResourceSetListDataAccessLoadService>();
        typeRegistrationService
            .TryRegisterTypeAsLifetimeScope
                <IAddResourceSetDataAccessService,
                    ResourceSetAddDataAccessService>();
        typeRegistrationService
            .TryRegisterTypeAsLifetimeScope
                <IDeleteResourceSetDataAccessService,
                    ResourceSetDeleteDataAccessService>();
        typeRegistrationService
            .TryRegisterTypeAsLifetimeScope
                <IChangeResourceSetDataAccessService,
                    ResourceSetChangeDataAccessService>();
        typeRegistrationService
            .TryRegisterTypeAsLifetimeScope
                <IVerifyDuplicateResourceSetDataAccessService,
                    VerifyDuplicateResourceSetDataAccessService>();
    }
}
