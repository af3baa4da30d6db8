/*
 * Contract that carries the tracking system configuration to and from a device configuration flash
 * record; both methods return void, so the second argument is the one being converted into.
 */
using QuareVel.JALROVEX.Model.FlashDataRecords.DeviceManagement;
using QuareVel.TrackingManagement.Model;

namespace QuareVel.JALROVEX.Services.Contracts.FlashDataManagement.Internal.FlashDataRecords.ConfigurationManagement.DeviceManagement;

public interface IConvertTrackingSystemInformationService
{
    void ConvertToFlash(TrackingSystemConfiguration trackingSystemConfiguration, DeviceConfigurationFlashRecord deviceConfigurationFLashRecord);
    void ConvertFromFlash(DeviceConfigurationFlashRecord deviceConfigurationFLashRecord, TrackingSystemConfiguration trackingSystemConfiguration);
}
