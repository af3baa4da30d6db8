/*
 * Contract that copies energy option information between a client and a device configuration flash
 * record, in both directions.
 */
using QuareVel.JALROVEX.Model.FlashDataRecords.DeviceManagement;
using QuareVel.InstrumentManagement.Contracts.Model;

namespace QuareVel.JALROVEX.Services.Contracts.FlashDataManagement.Internal.FlashDataRecords.ConfigurationManagement.DeviceManagement;

public interface IConvertEnergyOptionsService
{
    void ConvertToFlash(IClient client, IProvideEnergyOptionInformation energyOptionInformation, DeviceConfigurationFlashRecord deviceConfigurationFLashRecord);
    /// <summary>
    /// The constraint requires one object to be both the IClient and the energy option provider,
    /// which ConvertToFlash receives as two separate arguments.
    /// </summary>
    void ConvertFromFlash<T>(DeviceConfigurationFlashRecord deviceConfigurationFLashRecord, T device) where T : IClient, IProvideEnergyOptionInformation;
}
