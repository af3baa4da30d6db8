/*
 * Turns a stored measurement preset into a DPOAE screening flash record. The preset's
 * configuration blob is deserialized into its DPOAE setting, and the setting's enum choices are
 * mapped to the numeric levels the record holds. Identity fields come from the preset itself, and
 * the per-frequency arrays get one entry per frequency. A blob that deserializes to null yields a
 * null record.
 */
namespace QuareVel.JALROVEX.Services.FlashDataManagement.Internal.FlashDataRecords.ConfigurationManagement.InstrumentManagement
{
    using System;
    using System.Linq;

    using QuareVel.JALROVEX.Model.AudiologyTestInformation.Dpoae;
    using QuareVel.JALROVEX.Model.Contracts.FlashData;
    using QuareVel.JALROVEX.Services.Contracts.FlashDataManagement.Internal.FlashDataRecords.ConfigurationManagement.InstrumentManagement;
    using QuareVel.InstrumentManagement.Model;
    using QuareVel.InstrumentManagement.Model.Platform.QScreen.MeasurementPreset.Dpoae;
    using QuareVel.Serialization.Contracts.Services;

    internal class InstrumentMeasurementDpoaePresetConverterService : IConvertSpecificInstrumentMeasurementPresetService
    {
        private readonly IEntityDeserializationProviderService<string> _deserializationProviderService;

        public InstrumentMeasurementDpoaePresetConverterService(IEntityDeserializationProviderService<string> deserializationProviderService)
        {
            _deserializationProviderService = deserializationProviderService ?? throw new ArgumentException(nameof(deserializationProviderService));
        }

        public IFlashDataRecord Convert(InstrumentMeasurementPreset instrumentMeasurementPreset)
        {
            var setting = _deserializationProviderService.Deserialize<QScreenDpoaePresetConfigurationSetting>(instrumentMeasurementPreset.ConfigurationBlob);
            if (setting == null)
            {
                return null;
            }

            // A null frequency list counts as zero, which gives an empty FrequencyOrder while
            // Frequencies and the two per-frequency level arrays stay null.
            var frequenciesCount = setting.Frequecies?.Count() ?? 0;
            var minLevelValue = GetDpoaePresetMinLevel(setting.MinLevel);
            // FrequencyOrder lists indices in descending order, so three frequencies give [2, 1,
            // 0]. Criterion ORs the pass criterion with 0x0100 when AutoStop is set: a criterion
            // of 3 with AutoStop becomes 0x0103, and without it stays 3. Every frequency gets the
            // same minimum level, and each one's critical value is the single SNR value.
            return new Type1077DpoaeScreeningPreset
            {
                PrimaryRecordId = instrumentMeasurementPreset.Id,
                Category = (short?)instrumentMeasurementPreset.Category,
                Name = instrumentMeasurementPreset.Name,
                L2 = setting.L2,
                L1 = GetDpoaePresetL1(setting.L1, setting.L2),
                Frequencies = setting.Frequecies?.Select(f => f).ToArray(),
                FrequencyOrder = Enumerable.Range(0, frequenciesCount).Reverse().Select(i => (ushort)i).ToArray(),
                RetestFrequencies = (ushort?)setting.RetestFrequencies,
                Criterion = (short?)((short)setting.PassCriterion | (short?)(setting.AutoStop ? (short)0x0100 : (short)0)),
                MinimumFrequencyLevels = setting.Frequecies?.Select(e => minLevelValue).ToArray(),
                CriticalFrequencyValues = setting.Frequecies?.Select(e => (float)setting.Snr).ToArray()
            };
        }

        /// <summary>
        /// Maps the L1 choice to a level relative to L2; with L2 = 55, L2Plus10 gives 65, while
        /// Auto and unknown values give 0.
        /// </summary>
        internal static ushort GetDpoaePresetL1(L1Values value, int l2)
        {
            switch (value)
            {
                case L1Values.Auto:
                    return 0;
                case L1Values.L2Plus5:
                    return (ushort)(l2 + 5);
                case L1Values.L2Plus10:
                    return (ushort)(l2 + 10);
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Maps the minimum-level choice to a level at or below zero: Minus10 gives -10.0. Off and
        /// any value outside the enum both give -30.0, the lowest level returned.
        /// </summary>
        internal static float GetDpoaePresetMinLevel(MinLevelValues value)
        {
            switch (value)
            {
                case MinLevelValues.Zero:
                    return 0.0f;
                case MinLevelValues.Minus5:
                    return -5.0f;
                case MinLevelValues.Minus10:
                    return -10.0f;
                case MinLevelValues.Minus15:
                    return -15.0f;
                case MinLevelValues.Off:
                    return -30.0f;
                default:
                    return -30.0f;
            }
        }
    }
}
