/*
 * Hands out the shared Sentiero device settings only for device types in the supported list. A
 * manufacturer with no device type, or with an unlisted type, gets null, and a null manufacturer
 * throws.
 */
using System;
using System.Linq;
using QuareVel.ApplicationManagement.Model;
using QuareVel.JALROVEX.Model.DeviceManagement;
using QuareVel.InstrumentManagement.Contracts.Model;
using QuareVel.InstrumentManagement.Contracts.Services;
using QuareVel.InstrumentManagement.Model.Platform;

namespace PATH.DataExchange.PRISARIA.England.Services.Customized
{
	public class S4HCommonDeviceConfigurationProviderService : IProvideCommonDeviceConfigurationService
	{
		private readonly CommonDeviceSettings _sentieroCommonSettings;
		
		private readonly DeviceType[] _supportedSentieroDeviceTypes;
		
		public CommonDeviceSettings Get(IProvideManufacturerInformation deviceManufacturerInformation)
		{
			if (deviceManufacturerInformation == null)
			{
				throw new ArgumentNullException(nameof(deviceManufacturerInformation));
			}

			if (!deviceManufacturerInformation.DeviceType.HasValue)
			{
				return null;
			}

			// The raw device type value is cast to DeviceType so it can be compared against the
			// supported array.
			if (_supportedSentieroDeviceTypes.Contains((DeviceType)deviceManufacturerInformation.DeviceType.Value))
			{
				return _sentieroCommonSettings;
			}

			return null;
		}
	}
}
