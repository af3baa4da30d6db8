/*
 * Contract for site data in a device configuration flash record: ConvertToFlash takes a Site, and
 * ConvertFromFlash returns a new Site instead of filling one that is passed in.
 */
using QuareVel.JALROVEX.Model.FlashDataRecords.DeviceManagement;
using QuareVel.SiteManagement.Model;

namespace QuareVel.JALROVEX.Services.Contracts.FlashDataManagement.Internal.FlashDataRecords.ConfigurationManagement.DeviceManagement;

public interface IConvertSiteInformationService
{
    void ConvertToFlash(Site site, DeviceConfigurationFlashRecord deviceConfigurationFLashRecord);
    Site ConvertFromFlash(DeviceConfigurationFlashRecord deviceConfigurationFLashRecord);
}
