/*
 * Builds the flash record for an AEPS preset, which carries both ABR and ASSR values in one
 * record. The preset's configuration blob is deserialized as a QScreen AEPS preset setting through
 * the injected provider. The preset supplies id, category and name. The setting supplies the
 * shared start, mains and pause values, the ABR level and age group, and the ASSR level, pass
 * criterion and measuring time. A null deserialization result gives a null record.
 */
using QuareVel.JALROVEX.Model.Contracts.FlashData;
using QuareVel.JALROVEX.Services.Contracts.FlashDataManagement.Internal.FlashDataRecords.ConfigurationManagement.InstrumentManagement;
using QuareVel.InstrumentManagement.Model.Platform.QScreen.MeasurementPreset.Aeps;
using QuareVel.Serialization.Contracts.Services;
using System;
using InstrumentMeasurementPreset = QuareVel.InstrumentManagement.Model.InstrumentMeasurementPreset;
using InstrumentMeasurementPresetFlashRecord = QuareVel.JALROVEX.Model.AudiologyTestInformation.Aeps.AepsScreeningPresetFlashRecord;

namespace QuareVel.JALROVEX.Services.FlashDataManagement.Internal.FlashDataRecords.ConfigurationManagement.InstrumentManagement
{
    internal class InstrumentMeasurementAepsPresetConverterService : IConvertSpecificInstrumentMeasurementPresetService
    {
        private readonly IEntityDeserializationProviderService<string> _deserializationProviderService;

        public InstrumentMeasurementAepsPresetConverterService(IEntityDeserializationProviderService<string> deserializationProviderService)
        {
            // A null provider fails here with an ArgumentException, so Convert never has to check
            // the field.
            _deserializationProviderService = deserializationProviderService ?? throw new ArgumentException(nameof(deserializationProviderService));
        }

        /// <inheritdoc cref="IConvertSpecificInstrumentMeasurementPresetService"/>
        public IFlashDataRecord Convert(InstrumentMeasurementPreset instrumentMeasurementPreset)
        {
            var snapShot = _deserializationProviderService.Deserialize<QScreenAepsPresetConfigurationSetting>(instrumentMeasurementPreset.ConfigurationBlob);
            // A blob the provider cannot turn into a setting shows up as a null snapshot, and the
            // caller then gets null instead of a record.
            if (snapShot == null)
            {
                return null;
            }

            // Several names change on the way: AbrAgeGroup becomes DefaultAgeGroup,
            // AssrPassCriterion becomes Criterion and AssrMeasuringTime becomes MaxTestTime.
            // StimulusDuringPause is inverted, so true writes NoStimulusPause 0 and false writes
            // 1.
            var flashRecord = new InstrumentMeasurementPresetFlashRecord
            {
                PrimaryRecordId = instrumentMeasurementPreset.Id,
                Category = (ushort?)instrumentMeasurementPreset.Category,
                Name = instrumentMeasurementPreset.Name,
                AutoStart = snapShot.AutoStart ? (ushort)1 : (ushort)0,
                MainsFrequency = (ushort)snapShot.MainsFrequencyConfiguration,
                NoStimulusPause = snapShot.StimulusDuringPause ? (ushort)0 : (ushort)1,
                AbrLevel = snapShot.AbrLevel,
                DefaultAgeGroup = (ushort)snapShot.AbrAgeGroup,
                AssrLevel = snapShot.AssrLevel,
                Criterion = snapShot.AssrPassCriterion,
                MaxTestTime = snapShot.AssrMeasuringTime
            };

            return flashRecord;
        }
    }
}
