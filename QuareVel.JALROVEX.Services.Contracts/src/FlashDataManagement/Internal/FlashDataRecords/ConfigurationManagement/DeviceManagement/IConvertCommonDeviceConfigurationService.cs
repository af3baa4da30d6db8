/*
 * Contract for moving common device settings into and out of a device configuration flash record,
 * with the client also supplied on the way in; neither method returns a value, and the source
 * comes first and the target last.
 */
using QuareVel.JALROVEX.Model.FlashDataRecords.DeviceManagement;
using QuareVel.InstrumentManagement.Contracts.Model;
using QuareVel.InstrumentManagement.Model.Platform;

namespace QuareVel.JALROVEX.Services.Contracts.FlashDataManagement.Internal.FlashDataRecords.ConfigurationManagement.DeviceManagement;

public interface IConvertCommonDeviceConfigurationService
{
    void ConvertToFlash(IClient client, CommonDeviceSettings commonDeviceSettings, DeviceConfigurationFlashRecord deviceConfigurationFLashRecord);
    void ConvertFromFlash(DeviceConfigurationFlashRecord deviceConfigurationFLashRecord, CommonDeviceSettings commonDeviceSettings);
}
