/*
 * Copies the tracking-system identifier between a tracking system configuration and a device
 * configuration flash record, one direction per method. Both methods reject a null argument of
 * either kind before changing anything. Each method writes only the one property on its target and
 * leaves every other value of the record or configuration as it was.
 */
using System;
using QuareVel.JALROVEX.Model.FlashDataRecords.DeviceManagement;
using QuareVel.JALROVEX.Services.Contracts.FlashDataManagement.Internal.FlashDataRecords.ConfigurationManagement.DeviceManagement;
using QuareVel.TrackingManagement.Model;

namespace QuareVel.JALROVEX.Services.FlashDataManagement.Internal.FlashDataRecords.ConfigurationManagement.DeviceManagement
{
    internal class TrackingSystemInformationConverterService : IConvertTrackingSystemInformationService
    {
        public void ConvertToFlash(TrackingSystemConfiguration trackingSystemConfiguration, DeviceConfigurationFlashRecord deviceConfigurationFLashRecord)
        {
            if (trackingSystemConfiguration is null)
            {
                throw new ArgumentNullException(nameof(trackingSystemConfiguration));
            }
            if (deviceConfigurationFLashRecord is null)
            {
                throw new ArgumentNullException(nameof(deviceConfigurationFLashRecord));
            }

            deviceConfigurationFLashRecord.TrackingSystem = trackingSystemConfiguration.TrackingSystemConfigurationId;
        }

        /// <summary>
        /// The argument order is the reverse of ConvertToFlash: the flash record comes first, and
        /// the configuration is the object written.
        /// </summary>
        public void ConvertFromFlash(DeviceConfigurationFlashRecord deviceConfigurationFLashRecord, TrackingSystemConfiguration trackingSystemConfiguration)
        {
            if (trackingSystemConfiguration is null)
            {
                throw new ArgumentNullException(nameof(trackingSystemConfiguration));
            }
            if (deviceConfigurationFLashRecord is null)
            {
                throw new ArgumentNullException(nameof(deviceConfigurationFLashRecord));
            }

            trackingSystemConfiguration.TrackingSystemConfigurationId = deviceConfigurationFLashRecord.TrackingSystem;
        }
    }
}
