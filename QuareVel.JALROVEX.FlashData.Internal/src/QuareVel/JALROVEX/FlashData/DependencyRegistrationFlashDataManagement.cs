/*
 * Registers the device raw data serialization and deserialization services with a type
 * registration service, after first registering the internal services, so one call sets up flash
 * data management.
 */
using System;
using QuareVel.JALROVEX.FlashData.Contracts.Services;
using QuareVel.JALROVEX.FlashData.Internal.Services;
using QuareVel.JALROVEX.FlashData.Services;
using QuareVel.Infrastructure.Annotations;
using QuareVel.Infrastructure.IoC.Contracts.Services;

namespace QuareVel.JALROVEX.FlashData;

public static class DependencyRegistrationFlashDataManagement
{
    public static void Register([NotNull] ITypeRegistrationService typeRegistrationService)
    {
        // A null registration service is rejected before anything is registered, so nothing is
        // left half-registered.
        if (typeRegistrationService == null)
        {
            throw new ArgumentNullException(nameof(typeRegistrationService));
        }

        DependencyInjectionInternalServices.Register(typeRegistrationService);

        // Each interface is bound to its implementation as lifetime scoped.
        typeRegistrationService
            .TryRegisterTypeAsLifetimeScope<ISerializeDeviceRawDataService, DeviceRawDataSerizalizationService>();
        typeRegistrationService
            .TryRegisterTypeAsLifetimeScope<IDeserializeDeviceRawDataService, DeviceRawDataDeserializationService>();
    }
}
