/*
 * Contract that writes the user management configuration, together with the client, into a device
 * configuration flash record; it has only the to-flash direction.
 */
using QuareVel.JALROVEX.Model.FlashDataRecords.DeviceManagement;
using QuareVel.InstrumentManagement.Contracts.Model;
using QuareVel.UserManagement.Model;

namespace QuareVel.JALROVEX.Services.Contracts.FlashDataManagement.Internal.FlashDataRecords.ConfigurationManagement.DeviceManagement;

public interface IConvertUserManagementConfigurationService
{
    void ConvertToFlash(IClient client, UserManagementConfiguration userManagementConfiguration, DeviceConfigurationFlashRecord deviceConfigurationFLashRecord);
}
