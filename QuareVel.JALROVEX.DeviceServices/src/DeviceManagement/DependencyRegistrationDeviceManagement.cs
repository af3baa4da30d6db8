/*
 * Binds the device management service interfaces to their implementations on a type registration
 * service, each as a lifetime-scope registration. It offers two alternative sets of bindings.
 * Register maps device information to DeviceInformationProviderService and also binds the
 * synchronization options configuration that this provider takes in its constructor.
 * RegisterDeviceApiServices maps device information to DeviceApiInformationProviderService and
 * leaves the synchronization options service out. The reboot, switch-off, readiness, ping,
 * license, date-time, record deletion and message window bindings are the same in both.
 */
using System;

using QuareVel.JALROVEX.DeviceServices.Contracts.Core;
using QuareVel.JALROVEX.DeviceServices.Contracts.DeviceManagement;
using QuareVel.JALROVEX.DeviceServices.Contracts.LicenseManagement;
using QuareVel.JALROVEX.DeviceServices.Contracts.MessageManagement;
using QuareVel.JALROVEX.DeviceServices.Core;
using QuareVel.JALROVEX.DeviceServices.LicenseManagement;
using QuareVel.JALROVEX.DeviceServices.MessageManagement;
using QuareVel.IoC.Contracts;
using QuareVel.IoC.Contracts.Services;

namespace QuareVel.JALROVEX.DeviceServices.DeviceManagement
{
    /// <summary>
    ///     Dependency registration class
    /// </summary>
    internal class DependencyRegistrationDeviceManagement
    {
        /// <summary>
        ///     Registers the the specified type registration service.
        /// </summary>
        /// <param name="typeRegistrationService">The type registration service.</param>
        public static void Register(ITypeRegistrationService typeRegistrationService)
        {
            // A null registration service is rejected before any registration is made, so a bad
            // call leaves no partial set of bindings behind.
            if (typeRegistrationService == null)
                throw new ArgumentNullException(nameof(typeRegistrationService));

            // DeviceInformationProviderService takes both IQueryDeviceLicenseService and
            // IConfigureDeviceSynchronizationOptionsService in its constructor, and this method
            // binds both further down.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideDeviceInformationService, DeviceInformationProviderService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IRebootDeviceService, RebootDeviceService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ISwitchOffDeviceService, SwitchOffDeviceService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IVerifyDeviceReadinessService, DeviceReadinessVerificationService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IPingDeviceService, PingDeviceService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IQueryDeviceLicenseService, DeviceLicenseService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ISetDeviceDateTimeService, SetDeviceDateTimeService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IDeleteDeviceRecordByTypeService, DeleteFlashRecordByTypeService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ICloseDeviceMessageWindowService, DeviceMessageWindowCloseService>();
            // Only Register binds this service. DeviceApiInformationProviderService, which the
            // method below uses, takes no synchronization options service.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IConfigureDeviceSynchronizationOptionsService, DeviceSynchronizationOptionsConfigurationService>();
        }

        /// <summary>
        ///     Registers device API specific services.
        /// </summary>
        /// <param name="typeRegistrationService">The type registration service.</param>
        public static void RegisterDeviceApiServices(ITypeRegistrationService typeRegistrationService)
        {
            // This is the same null guard as in Register, and it is thrown before any registration
            // is attempted.
            if (typeRegistrationService == null)
                throw new ArgumentNullException(nameof(typeRegistrationService));

            // This is the one mapping that differs from Register. Device information comes from
            // DeviceApiInformationProviderService, which converts flash records itself and does no
            // license lookup, registration filtering or synchronization option configuration.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideDeviceInformationService, DeviceApiInformationProviderService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IRebootDeviceService, RebootDeviceService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ISwitchOffDeviceService, SwitchOffDeviceService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IVerifyDeviceReadinessService, DeviceReadinessVerificationService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IPingDeviceService, PingDeviceService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IQueryDeviceLicenseService, DeviceLicenseService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ISetDeviceDateTimeService, SetDeviceDateTimeService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IDeleteDeviceRecordByTypeService, DeleteFlashRecordByTypeService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ICloseDeviceMessageWindowService, DeviceMessageWindowCloseService>();
        }
    }
}
