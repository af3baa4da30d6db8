/*
 * Contract that writes an instrument's QScreen configuration settings into a device configuration
 * flash record; it has only the to-flash direction and no ConvertFromFlash method.
 */
using QuareVel.JALROVEX.Model.FlashDataRecords.DeviceManagement;
using QuareVel.InstrumentManagement.Model;
using QuareVel.InstrumentManagement.Model.Platform.QScreen;

namespace QuareVel.JALROVEX.Services.Contracts.FlashDataManagement.Internal.FlashDataRecords.ConfigurationManagement.DeviceManagement;

public interface IConvertQScreenConfigurationSettingsService
{
    void ConvertToFlash(Instrument instrument, QScreenConfigurationSettings qScreenConfigurationSettings, DeviceConfigurationFlashRecord deviceConfigurationFLashRecord);
}
