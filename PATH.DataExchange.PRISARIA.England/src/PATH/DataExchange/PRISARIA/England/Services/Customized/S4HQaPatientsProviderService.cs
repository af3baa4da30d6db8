/*
 * Chooses QA device patients from the device type. OAE-supported types get the cavity, occlusion
 * and ear patients, and ABR-supported types get the click patient. A type in both lists gets all
 * four, with the OAE ones first. A device with no type gets an empty list, and a null manufacturer
 * throws.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuareVel.ApplicationManagement.Model;
using QuareVel.JALROVEX.Model.DeviceManagement;
using QuareVel.Dto.PatientManagement;
using QuareVel.DeviceConfigurationSynchronization.Services.Patients;
using QuareVel.InstrumentManagement.Contracts.Model;

namespace PATH.DataExchange.PRISARIA.England.Services.Customized
{
	internal class S4HQaPatientsProviderService : IProvideTrackingRelatedPatientsService
	{
		private readonly DtoDevicePatient _qa4ClickDevicePatient;
		private readonly DtoDevicePatient _qa1CavityDevicePatient;
		private readonly DtoDevicePatient _qa2OcclusionDevicePatient;
		private readonly DtoDevicePatient _qa3EarDevicePatient;

		private readonly DeviceType[] _supportedAbrDeviceTypes;
		private readonly DeviceType[] _supportedOaeDeviceTypes;

		public IEnumerable<DtoDevicePatient> GetDevicePatients(IProvideManufacturerInformation deviceManufacturer)
		{
			if (deviceManufacturer == null)
			{
				throw new ArgumentNullException(nameof(deviceManufacturer));
			}

			// The list is created before the device type check, so callers always get a list,
			// never null.
			var devicePatients = new List<DtoDevicePatient>();

			if (!deviceManufacturer.DeviceType.HasValue)
			{
				return devicePatients;
			}

			var deviceManufacturerDeviceType = (DeviceType) deviceManufacturer.DeviceType.Value;

			if (_supportedOaeDeviceTypes.Contains(deviceManufacturerDeviceType))
			{
				devicePatients.AddRange(new[]
				{
					_qa1CavityDevicePatient,
					_qa2OcclusionDevicePatient,
					_qa3EarDevicePatient
				});
			}

			// This is a separate check rather than else-if, so a type listed as both OAE and ABR
			// also receives the click patient, after the three OAE patients.
			if (_supportedAbrDeviceTypes.Contains(deviceManufacturerDeviceType))
			{
				devicePatients.Add(_qa4ClickDevicePatient);
			}

			return devicePatients;
		}
	}
}
