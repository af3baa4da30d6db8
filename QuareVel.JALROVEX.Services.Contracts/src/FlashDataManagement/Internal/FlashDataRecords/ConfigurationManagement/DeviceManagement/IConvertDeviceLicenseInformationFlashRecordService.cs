/*
 * Contract that turns license information flash records into license models; the LicenseModel
 * alias names the License type from the DeviceManagement model namespace.
 */
using System.Collections.Generic;
using LicenseModel = QuareVel.JALROVEX.Model.DeviceManagement.License;
using QuareVel.JALROVEX.Model.FlashDataRecords.LicenseManagement;

namespace QuareVel.JALROVEX.Services.Contracts.FlashDataManagement.Internal.FlashDataRecords.ConfigurationManagement.DeviceManagement;

public interface IConvertDeviceLicenseInformationFlashRecordService
{
    IEnumerable<LicenseModel> Convert(IEnumerable<LicenseInformationFlashRecord> licenseInformationFlashRecord);
}
