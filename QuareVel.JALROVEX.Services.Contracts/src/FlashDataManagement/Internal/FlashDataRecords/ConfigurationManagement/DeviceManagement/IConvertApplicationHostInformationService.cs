namespace QuareVel.JALROVEX.Services.Contracts.FlashDataManagement.Internal.FlashDataRecords.ConfigurationManagement.DeviceManagement;

using QuareVel.JALROVEX.Model.FlashDataRecords.DeviceManagement;
using QuareVel.JALROVEX.Model.SoftwareInformation;

/// <summary>
/// Gets a service provides a service converting from and to the internal application information.
/// </summary>
public interface IConvertApplicationHostInformationService
{
    /// <summary>
    /// Appends the application host information to the given DeviceConfigurationFlashRecord <paramref name="deviceConfigurationFlash"/>.
    /// </summary>
    /// <param name="deviceConfigurationFlash">The device configuration to get and extend the application host information of.</param>
    void AppendToFlash(DeviceConfigurationFlashRecord deviceConfigurationFlash);

    /// <summary>
    /// Extracts the application host information of the given device configuration <paramref name="deviceConfigurationFlash"/>.
    /// Throws an <see cref="ArgumentNullException"/> in case the application host information does not exist.
    /// </summary>
    /// <param name="deviceConfigurationFlash">The device configuration to get and extend the application host information of.</param>
    ApplicationHostInformation GetFromFlash(DeviceConfigurationFlashRecord deviceConfigurationFlash);

    /// <summary>
    /// Extracts the application host information of the given device information <paramref name="deviceInformationFlashRecord"/>.
    /// Throws an <see cref="ArgumentNullException"/> in case the application host information does not exist.
    /// </summary>
    /// <param name="deviceInformationFlashRecord">The device information to get and extend the application host information of.</param>
    ApplicationHostInformation GetFromFlash(DeviceInformationFlashRecord deviceInformationFlashRecord);
}
