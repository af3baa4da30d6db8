/*
 * Builds up a type registration service by passing it, in a fixed sequence, to the registration
 * routines of eight service areas: configuration, device management, device storage, core,
 * firmware, license, message and patient. The two public methods run the same sequence and differ
 * only in the device management step. Each rejects a null registration service before any area is
 * registered.
 */
using QuareVel.JALROVEX.DeviceServices.ConfigurationManagement;
using QuareVel.JALROVEX.DeviceServices.Core;
using QuareVel.JALROVEX.DeviceServices.DeviceManagement;
using QuareVel.JALROVEX.DeviceServices.DeviceStorageManagement;
using QuareVel.JALROVEX.DeviceServices.FirmwareManagement;
using QuareVel.JALROVEX.DeviceServices.LicenseManagement;
using QuareVel.JALROVEX.DeviceServices.MessageManagement;
using QuareVel.JALROVEX.DeviceServices.PatientManagement;
using QuareVel.IoC.Contracts.Services;
using System;

namespace QuareVel.JALROVEX.DeviceServices
{
	public static class DependencyRegistrationAsagDeviceServices
	{
		public static void RegisterServices(ITypeRegistrationService typeRegistrationService)
		{
			// Checking first means a null argument throws before any area's registration runs, so
			// nothing is left partly registered.
			if (typeRegistrationService == null)
			{
				throw new ArgumentNullException(nameof(typeRegistrationService));
			}

			DependencyRegistrationConfigurationManagement.Register(typeRegistrationService);
			DependencyRegistrationDeviceManagement.Register(typeRegistrationService);
			DependencyRegistrationDeviceStorageManagement.Register(typeRegistrationService);
			DependencyRegistrationCoreServices.Register(typeRegistrationService);
			DependencyRegistrationFirmwareManagement.Register(typeRegistrationService);
			DependencyRegistrationLicenseManagement.Register(typeRegistrationService);
			DependencyRegistrationMessageManagement.Register(typeRegistrationService);
			DependencyRegistrationPatientManagement.Register(typeRegistrationService);
		}

		/// <summary>
		/// Mirrors RegisterServices step for step; only the device management call differs.
		/// </summary>
		public static void RegisterDeviceApiServices(ITypeRegistrationService typeRegistrationService)
		{
			if (typeRegistrationService == null)
			{
				throw new ArgumentNullException(nameof(typeRegistrationService));
			}

			DependencyRegistrationConfigurationManagement.Register(typeRegistrationService);
			// The device API variant of device management registration replaces the Register call
			// used in RegisterServices.
			DependencyRegistrationDeviceManagement.RegisterDeviceApiServices(typeRegistrationService);
			DependencyRegistrationDeviceStorageManagement.Register(typeRegistrationService);
			DependencyRegistrationCoreServices.Register(typeRegistrationService);
			DependencyRegistrationFirmwareManagement.Register(typeRegistrationService);
			DependencyRegistrationLicenseManagement.Register(typeRegistrationService);
			DependencyRegistrationMessageManagement.Register(typeRegistrationService);
			DependencyRegistrationPatientManagement.Register(typeRegistrationService);
		}
	}
}
