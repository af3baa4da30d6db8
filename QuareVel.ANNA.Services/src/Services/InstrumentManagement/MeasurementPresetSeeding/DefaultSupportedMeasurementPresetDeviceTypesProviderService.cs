/*
 * Reports which device types support measurement presets and which preset identifiers each one
 * offers. The map here is empty, so no device type is reported and every preset query returns an
 * empty sequence.
 */
using QuareVel.ANNA.Services.Contracts.InstrumentManagement.MeasurementPresetSeeding;
using QuareVel.JALROVEX.Model.DeviceManagement;
using System;
using System.Collections.Generic;

namespace QuareVel.ANNA.Services.Services.InstrumentManagement.MeasurementPresetSeeding
{
    internal class DefaultSupportedMeasurementPresetDeviceTypesProviderService : IProvideSupportedMeasurementPresetDeviceTypesService
    {
        private static readonly IReadOnlyDictionary<DeviceType, IEnumerable<Guid>> SupportedDevicePresetTypes = new Dictionary<DeviceType, IEnumerable<Guid>>();

        public IEnumerable<DeviceType> GetSupportedDeviceTypes() => SupportedDevicePresetTypes.Keys;

        /// <summary>
        /// A device type that is missing from the map, or that maps to null, gives an empty
        /// sequence instead of null.
        /// </summary>
        public IEnumerable<Guid> GetSupportedPresetTypes(DeviceType deviceType)
        {
            if (!SupportedDevicePresetTypes.ContainsKey(deviceType) || SupportedDevicePresetTypes[deviceType] == null)
            {
                return Array.Empty<Guid>();
            }

            return SupportedDevicePresetTypes[deviceType];
        }
    }
}
