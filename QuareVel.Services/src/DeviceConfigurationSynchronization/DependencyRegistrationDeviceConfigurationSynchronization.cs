using QuareVel.DeviceConfigurationSynchronization.Services;
using QuareVel.DeviceConfigurationSynchronization.Services.Facilities;
using QuareVel.DeviceConfigurationSynchronization.Services.Patients;
using QuareVel.DeviceConfigurationSynchronization.Services.Users;
using QuareVel.InstrumentManagement.Contracts.Model;
using QuareVel.IoC.Contracts.Services;
using System;

namespace QuareVel.DeviceConfigurationSynchronization
{
    /// <summary>
    /// Registers all objects that are part of <see cref="DeviceConfigurationSynchronization" />.
    /// </summary>
    internal static class DependencyRegistrationDeviceConfigurationSynchronization
    {
        /// <summary>
        /// This method is auto discovered and is used to register services that will be used by dependency injection.
        /// All object registrations in this method should try to register the object.
        /// </summary>
        /// <param name="typeRegistrationService">This service should be used to register all types.</param>
        /// <exception cref="ArgumentNullException">
        /// If a required service is <see langword="null" />.
        /// </exception>
        public static void Register (ITypeRegistrationService typeRegistrationService)
        {
            if (typeRegistrationService == default)
            {
                throw new ArgumentNullException (nameof(typeRegistrationService));
            }

            // The acquisition service is registered for the IClient form of the generic interface
            // only. Each Try registration is made once per lifetime scope, so one instance is
            // shared within a scope.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IAcquireDeviceConfigurationService<IClient>, DeviceConfigurationAcquisitionService> ();

            // User
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ICollectDeviceUserConfigurationService, DeviceUserConfigurationCollectionService> ();

            // Facility
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ICollectDeviceFacilityLocationTypeService, DeviceFacilityAndLocationTypeConfigurationCollectionService> ();

            // Patient
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ILoadPatientManagementDeviceConfigurationService, PatientConfigurationCollectionService> ();
        }
    }
}
