/*
 * Registers the three command-management service implementations against their contracts, each
 * through TryRegisterTypeAsPerDependency. Register has to run with a non-null registration service
 * before those interfaces are resolved from the container.
 */
using QuareVel.JALROVEX.Communication.ApplicationLayer.CommandManagement.Services;
using QuareVel.JALROVEX.Communication.Contracts.ApplicationLayer.Services;
using QuareVel.IoC.Contracts.Services;
using System;

namespace QuareVel.JALROVEX.Communication.ApplicationLayer.CommandManagement;

internal static class DependencyRegistrationCommandManagement
{
    internal static void Register(ITypeRegistrationService typeRegistrationService)
    {
        // The null guard throws before any registration, so a null argument leaves nothing
        // half-registered.
        if (typeRegistrationService is null) throw new ArgumentNullException(nameof(typeRegistrationService));

        typeRegistrationService
            .TryRegisterTypeAsPerDependency<IDeviceCommandExecutionService, DeviceCommandExecutionService>();

        typeRegistrationService
            .TryRegisterTypeAsPerDependency<IProvideDeviceCommandListenerService, DeviceCommandListenerService>();

        typeRegistrationService
            .TryRegisterTypeAsPerDependency<IProvideDeviceCommandService, DeviceCommandProviderService>();
    }
}
