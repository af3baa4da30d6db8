using QuareVel.IoC.Contracts.Services;
using QuareVel.ResourceManagement.Contracts.Services;
using QuareVel.ResourceManagement.Services;
using QuareVel.ResourceManagement.Services.ResourceManagers;

namespace QuareVel.ResourceManagement;

/// <summary>
/// Registers all types for the resource management, which are necessary for the runtime
/// </summary>
internal static class DependencyRegistrationResourceManagement
{
    /// <summary>
    ///  Registers all types for the resource management, which are necessary for the runtime.
    /// </summary>
    /// <param name="typeRegistrationService">The IoC registration service.</param>
    /// <exception cref="ArgumentNullException">Parameter cannot be null.</exception>
    public static void Register(ITypeRegistrationService typeRegistrationService)
    {
        // Registration cannot proceed without a container, so a null service fails fast.
        if (typeRegistrationService == null)
        {
            throw new ArgumentNullException(nameof(typeRegistrationService));
        }

        // All resource services are registered per lifetime scope, so consumers in the same scope
        // share one instance of each.
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideResourceManagerService, ResourceManagerProviderService>();

        // Service for providing static resources.
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideStaticResourcesService, StaticResourceService>();

        // Service for loading resource set.
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<ILoadResourceSetListService, LoadResourceSetService>();

        // Service for saving a resource set.
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<ISaveResourceSetService, SaveResourceSetService>();

        // Service for deleting a resource set.
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IDeleteResourceSetService, DeleteResourceSetService>();
    }
}
