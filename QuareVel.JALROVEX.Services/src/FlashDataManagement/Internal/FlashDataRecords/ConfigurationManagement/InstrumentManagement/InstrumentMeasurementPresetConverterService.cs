/*
 * Converts a sequence of measurement presets into flash records. For each preset it looks up a
 * converter registered under the preset's PresetTypeId and delegates to it. Results keep the input
 * order. Presets whose type has no registered converter are skipped, so the result can be shorter
 * than the input.
 */
namespace QuareVel.JALROVEX.Services.FlashDataManagement.Internal.FlashDataRecords.ConfigurationManagement.InstrumentManagement
{
    using System;
    using System.Collections.Generic;

    using QuareVel.JALROVEX.Model.Contracts.FlashData;
    using QuareVel.JALROVEX.Services.Contracts.FlashDataManagement.Internal.FlashDataRecords.ConfigurationManagement.InstrumentManagement;
    using QuareVel.InstrumentManagement.Model;
    using QuareVel.IoC.Contracts.Services;

    internal class InstrumentMeasurementPresetConverterService : IConvertInstrumentMeasurementPresetService
    {
        private readonly ITypeResolverService _typeResolverService;

        public InstrumentMeasurementPresetConverterService(ITypeResolverService typeResolverService)
        {
            _typeResolverService = typeResolverService ?? throw new ArgumentException(nameof(typeResolverService));
        }

        /// <inheritdoc />
        public IEnumerable<IFlashDataRecord> Convert(IEnumerable<InstrumentMeasurementPreset> instrumentMeasurementPresets)
        {
            if (instrumentMeasurementPresets == null)
            {
                throw new ArgumentNullException(nameof(instrumentMeasurementPresets));
            }

            var presets = new List<IFlashDataRecord>();
            foreach (var instrumentMeasurementPreset in instrumentMeasurementPresets)
            {
                // Resolvability is checked first, so a preset of an unknown type is dropped
                // quietly instead of making the resolve call fail.
                if (!_typeResolverService.IsResolvable<IConvertSpecificInstrumentMeasurementPresetService>(instrumentMeasurementPreset.PresetTypeId))
                {
                    continue;
                }

                var converter = _typeResolverService.Resolve<IConvertSpecificInstrumentMeasurementPresetService>(instrumentMeasurementPreset.PresetTypeId);
                var flashDataRecord = converter.Convert(instrumentMeasurementPreset);
                // A converter may return null, as the DPOAE converter does for an unreadable blob,
                // and that null is added as is, so the list can hold null entries.
                presets.Add(flashDataRecord);
            }

            return presets;
        }
    }
}
