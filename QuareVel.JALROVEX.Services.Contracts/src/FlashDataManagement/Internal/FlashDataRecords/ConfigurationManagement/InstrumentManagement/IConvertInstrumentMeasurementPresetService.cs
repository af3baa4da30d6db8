/*
 * Contract that turns instrument measurement presets into flash data records typed only as
 * IFlashDataRecord, so each element may be a different concrete record type.
 */
using System.Collections.Generic;
using QuareVel.JALROVEX.Model.Contracts.FlashData;
using QuareVel.InstrumentManagement.Model;

namespace QuareVel.JALROVEX.Services.Contracts.FlashDataManagement.Internal.FlashDataRecords.ConfigurationManagement.InstrumentManagement;

public interface IConvertInstrumentMeasurementPresetService
{
    IEnumerable<IFlashDataRecord> Convert(IEnumerable<InstrumentMeasurementPreset> instrumentMeasurementPresets);
}
