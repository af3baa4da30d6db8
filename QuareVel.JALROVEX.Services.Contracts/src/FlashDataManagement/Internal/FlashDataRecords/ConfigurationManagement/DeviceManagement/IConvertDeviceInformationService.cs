/*
 * Contract that turns device information flash records into AsagDevice models, returned as an
 * IEnumerable that callers should not assume is materialized.
 */
using System.Collections.Generic;
using QuareVel.JALROVEX.Model.DeviceManagement;
using QuareVel.JALROVEX.Model.FlashDataRecords.DeviceManagement;

namespace QuareVel.JALROVEX.Services.Contracts.FlashDataManagement.Internal.FlashDataRecords.ConfigurationManagement.DeviceManagement;

public interface IConvertDeviceInformationService
{
    IEnumerable<AsagDevice> Convert(IEnumerable<DeviceInformationFlashRecord> deviceInformation);
}
