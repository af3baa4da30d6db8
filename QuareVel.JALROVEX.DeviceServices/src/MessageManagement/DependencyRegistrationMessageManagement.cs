/*
 * Maps the device message display contract to its implementation through the type registration
 * service's lifetime-scope registration.
 */
using System;

using QuareVel.JALROVEX.DeviceServices.Contracts.MessageManagement;
using QuareVel.IoC.Contracts.Services;

namespace QuareVel.JALROVEX.DeviceServices.MessageManagement
{
    internal class DependencyRegistrationMessageManagement
    {
        #region DependencyRegistrationMessageManagement implementation

        /// <summary>
        /// Registers message management dependencies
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
            IDisplayDeviceMessageService,
            DeviceMessageDisplayService>();
        }
        #endregion DependencyRegistrationMessageManagement implementation
    }
}
