/*
 * Contract with a single conversion step that takes no arguments and returns nothing.
 */
namespace QuareVel.JALROVEX.Services.Contracts.FlashDataManagement.Internal.FlashDataRecords.ConfigurationManagement.DeviceManagement;

public interface IConvertFirmwareCultureConfigurationService
{
    void Convert();
}
