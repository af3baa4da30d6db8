using System;
using QuareVel.IoC.Contracts.Services;
using QuareVel.WindowsRegistry.Contracts.Services;
using QuareVel.WindowsRegistry.Internal.Contracts.Services;
using QuareVel.WindowsRegistry.Internal.Services;
using QuareVel.WindowsRegistry.Services;

namespace QuareVel.WindowsRegistry;

/// <summary>
///     Contains services to register dependencies.
/// </summary>
public static class DependencyRegistrationWindowsRegistry
{
    /// <summary>
    ///     Registers all the services provided by this library in the IoC container.
    /// </summary>
    /// <param name="typeRegistrationService">Registers types in the IoC container.</param>
    public static void RegisterServices(ITypeRegistrationService typeRegistrationService)
    {
        if (typeRegistrationService is null)
        {
            throw new ArgumentNullException(nameof(typeRegistrationService));
        }

        // The open generic pair lets any settings type resolve its own loader without a
        // registration per type; the "Try" form leaves an existing registration in place.
        typeRegistrationService.TryRegisterGenericTypeAsLifetimeScope(
            typeof(ILoadWindowsRegistryConfigurationService<>), typeof(LoadWindowRegistryConfigurationService<>));
        // The loader takes this converter through its constructor, so both must be registered for
        // the loader to resolve.
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IConvertRegistryValueService, ConvertRegistryValueService>();
    }
}
