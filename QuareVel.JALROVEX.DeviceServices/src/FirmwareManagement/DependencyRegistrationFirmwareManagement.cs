/*
 * Maps the firmware management contracts to their implementations through the type registration
 * service's lifetime-scope registration. The update verifier takes the additional-files verifier
 * in its constructor, so registering both lets the container build that chain.
 */
using System;

using QuareVel.JALROVEX.DeviceServices.Contracts.FirmwareManagement;
using QuareVel.IoC.Contracts.Services;

namespace QuareVel.JALROVEX.DeviceServices.FirmwareManagement
{
    internal class DependencyRegistrationFirmwareManagement
    {
        #region DependencyRegistrationFirmwareManagement implementation

        /// <summary>
        /// Registers firmware management dependencies
        /// </summary>
        /// <param name="typeRegistrationService"></param>
        /// <exception cref="ArgumentNullException"></exception>
        public static void Register(ITypeRegistrationService typeRegistrationService)
        {
            // A null registration service throws before any type is registered, so a failure here
            // leaves no partial registrations from this method.
            if (typeRegistrationService == null)
                throw new ArgumentNullException("typeRegistrationService");


            typeRegistrationService.TryRegisterTypeAsLifetimeScope<
            IUploadFirmwareService,
            FirmwareUploadService>();

            typeRegistrationService.TryRegisterTypeAsLifetimeScope<
            IVerifyDeviceFirmwareUpdateService,
            FirmwareUpdateVerificationService>();

            typeRegistrationService.TryRegisterTypeAsLifetimeScope<
            IVerifyAdditionalFirmwareFilesUpdateService,
            FirmwareFilesUpdateVerificationService>();
        }
        #endregion DependencyRegistrationFirmwareManagement implementation
    }
}
