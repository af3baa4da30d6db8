/*
 * Contract that converts one instrument measurement preset into one flash data record, returned
 * through the IFlashDataRecord interface rather than a concrete type.
 */
using QuareVel.JALROVEX.Model.Contracts.FlashData;
using QuareVel.InstrumentManagement.Model;

namespace QuareVel.JALROVEX.Services.Contracts.FlashDataManagement.Internal.FlashDataRecords.ConfigurationManagement.InstrumentManagement;

public interface IConvertSpecificInstrumentMeasurementPresetService
{
    IFlashDataRecord Convert(InstrumentMeasurementPreset instrumentMeasurementPreset);
}
