/*
 * Registers the patient management services of this assembly with the dependency container,
 * mapping each interface to its implementation with lifetime-scope lifetime, so resolutions within
 * one scope share an instance.
 */
using System;
using QuareVel.JALROVEX.DeviceServices.Contracts.PatientManagement;
using QuareVel.IoC.Contracts.Services;

namespace QuareVel.JALROVEX.DeviceServices.PatientManagement
{
    internal static class DependencyRegistrationPatientManagement
    {
        public static void Register(ITypeRegistrationService typeRegistrationService)
        {
            if (typeRegistrationService is null) throw new ArgumentNullException(nameof(typeRegistrationService));

            // The all-patients download service registered here takes ten constructor
            // dependencies, so each of them must also be resolvable from the same container.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IDownloadAllPatientDataService, AllPatientDataDownloadService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IDeviceApiUploadDataService, DeviceApiUploadDataService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IDeviceApiDownloadDataService, DeviceApiDownloadDataService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IDownloadSinglePatientDataService, SinglePatientDownloadService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IUploadSinglePatientDataService, SinglePatientUploadService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ICleanupPatientAndTestsService, DevicePatientAndTestsCleanupDeviceService>();
        }
    }
}
