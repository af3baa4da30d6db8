/*
 * Maps the device license query contract to its implementation through the type registration
 * service's lifetime-scope registration.
 */
using System;

using QuareVel.JALROVEX.DeviceServices.Contracts.LicenseManagement;
using QuareVel.IoC.Contracts.Services;

namespace QuareVel.JALROVEX.DeviceServices.LicenseManagement
{
    internal static class DependencyRegistrationLicenseManagement
    {
        #region DependencyRegistrationLicenseManagement implementation

        /// <summary>
        /// Registers license management dependencies
        /// </summary>
        /// <param name="typeRegistrationService"></param>
        /// <exception cref="ArgumentNullException"></exception>
        public static void Register(ITypeRegistrationService typeRegistrationService)
        {
            // A null registration service throws ArgumentNullException before anything is
            // registered.
            if (typeRegistrationService == null)
                throw new ArgumentNullException("typeRegistrationService");


            typeRegistrationService.TryRegisterTypeAsLifetimeScope<
            IQueryDeviceLicenseService,
            DeviceLicenseService>();
        }
        #endregion DependencyRegistrationLicenseManagement implementation
    }
}
