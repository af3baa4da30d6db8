/*
 * Maps the three firmware contracts (package loading, firmware provision and device firmware
 * provision) to their implementations with a lifetime-scope lifetime on the given registration
 * service. A null service is rejected before anything is registered.
 */
using System;
using QuareVel.JALROVEX.Services.Contracts.FirmwareManagement;
using QuareVel.IoC.Contracts.Services;

namespace QuareVel.JALROVEX.Services.FirmwareManagement
{
    internal static class DependencyRegistrationFirmwareManagement
    {
        public static void Register(ITypeRegistrationService typeRegistrationService)
        {
            if (typeRegistrationService is null)
            {
                throw new ArgumentNullException(nameof(typeRegistrationService));
            }

            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ILoadFirmwarePackageService, FirmwarePackagingService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideFirmwareService, FirmwareProviderService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideDeviceFirmwareService, DeviceFirmwareProviderService>();
        }
    }
}
