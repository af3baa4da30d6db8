/*
 * Turns a stored ASSR measurement preset into its flash record. The preset's configuration blob is
 * deserialized as a QScreen ASSR preset setting through the injected provider. The preset's id,
 * category and name are then merged with the setting's level, start, mains, pause, pass criterion
 * and measuring time. A null deserialization result gives a null record.
 */
using QuareVel.JALROVEX.Model.Contracts.FlashData;
using QuareVel.JALROVEX.Services.Contracts.FlashDataManagement.Internal.FlashDataRecords.ConfigurationManagement.InstrumentManagement;
using QuareVel.InstrumentManagement.Model.Platform.QScreen.MeasurementPreset.Assr;
using QuareVel.Serialization.Contracts.Services;
using System;
using InstrumentMeasurementPreset = QuareVel.InstrumentManagement.Model.InstrumentMeasurementPreset;
using InstrumentMeasurementPresetFlashRecord = QuareVel.JALROVEX.Model.AudiologyTestInformation.Assr.AssrScreeningPresetFlashRecord;

namespace QuareVel.JALROVEX.Services.FlashDataManagement.Internal.FlashDataRecords.ConfigurationManagement.InstrumentManagement
{
    internal class InstrumentMeasurementAssrPresetConverterService : IConvertSpecificInstrumentMeasurementPresetService
    {
        private readonly IEntityDeserializationProviderService<string> _deserializationProviderService;

        public InstrumentMeasurementAssrPresetConverterService(IEntityDeserializationProviderService<string> deserializationProviderService)
        {
            // Rejecting a null provider with an ArgumentException at construction lets Convert use
            // the field unchecked.
            _deserializationProviderService = deserializationProviderService ?? throw new ArgumentException(nameof(deserializationProviderService));
        }

        /// <inheritdoc cref="IConvertSpecificInstrumentMeasurementPresetService"/>
        public IFlashDataRecord Convert(InstrumentMeasurementPreset instrumentMeasurementPreset)
        {
            var snapShot = _deserializationProviderService.Deserialize<QScreenAssrPresetConfigurationSetting>(instrumentMeasurementPreset.ConfigurationBlob);
            // A null snapshot means there is nothing to map, so null is returned instead of a
            // record with default values.
            if (snapShot == null)
            {
                return null;
            }

            // PassCriterion maps to Criterion and MeasuringTime to MaxTestTime. AutoStart becomes
            // 1 or 0, and NoStimulusPause holds the inverse of StimulusDuringPause, so a setting
            // that stimulates during pause writes 0.
            var flashRecord = new InstrumentMeasurementPresetFlashRecord
            {
                PrimaryRecordId = instrumentMeasurementPreset.Id,
                Category = (ushort?)instrumentMeasurementPreset.Category,
                Name = instrumentMeasurementPreset.Name,
                Level = snapShot.Level,
                AutoStart = snapShot.AutoStart ? (ushort)1 : (ushort)0,
                MainsFrequency = (ushort)snapShot.MainsFrequencyConfiguration,
                NoStimulusPause = snapShot.StimulusDuringPause ? (ushort)0 : (ushort)1,
                Criterion = snapShot.PassCriterion,
                MaxTestTime = snapShot.MeasuringTime
            };

            return flashRecord;
        }
    }
}
