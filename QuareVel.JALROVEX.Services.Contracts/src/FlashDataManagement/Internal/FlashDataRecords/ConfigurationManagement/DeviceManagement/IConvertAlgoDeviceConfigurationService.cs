namespace QuareVel.JALROVEX.Services.Contracts.FlashDataManagement.Internal.FlashDataRecords.ConfigurationManagement.DeviceManagement;

using QuareVel.JALROVEX.Model.FlashDataRecords.DeviceManagement;
using QuareVel.InstrumentManagement.Model;
using QuareVel.InstrumentManagement.Model.Platform.Algo;

/// <summary>
/// Gets a service provides a service converting the Algo device configuration of the instrument to the internal flash configuration.
/// </summary>
public interface IConvertAlgoDeviceConfigurationService
{
    /// <summary>
    /// Converts the Algo device configuration <paramref name="algoCommonConfigurationRecord"/> of the <paramref name="instrument"/> to the internal flash configuration.
    /// </summary>
    /// <param name="instrument">The device to convert the configuration from.</param>
    /// <param name="algoCommonConfigurationRecord">The algo platform default device configuration of the given <paramref name="instrument"/>.</param>
    /// <param name="deviceConfigurationFLashRecord">The flash device configuration to convert the data in.</param>
    void ConvertToFlash(Instrument instrument, AlgoCommonSettings algoCommonConfigurationRecord, DeviceConfigurationFlashRecord deviceConfigurationFLashRecord);
}
