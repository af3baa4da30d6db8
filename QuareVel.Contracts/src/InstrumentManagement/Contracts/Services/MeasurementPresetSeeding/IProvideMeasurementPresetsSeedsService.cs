/*
 * Declares producing seed presets for a given culture as pairs of an InstrumentMeasurementPreset
 * header and its settings of the generic type.
 */
using System.Collections.Generic;
using System.Globalization;
using QuareVel.InstrumentManagement.Model;

namespace QuareVel.InstrumentManagement.Contracts.Services.MeasurementPresetSeeding;

public interface IProvideMeasurementPresetsSeedsService<TPresetConfigurationSetting>
{
    IEnumerable<(InstrumentMeasurementPreset presetHeader, TPresetConfigurationSetting presetSettings)> Get(CultureInfo cultureInfo);
}
