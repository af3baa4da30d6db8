using QuareVel.DataExchange.Description;
using QuareVel.DataExchangeManagement.Model;
using QuareVel.InstrumentManagement.Model;
using System;
using QuareVel.FlashDataManagement.Model;
using QuareVel.AudiologyTestManagement.Model.Enums;

namespace QuareVel.AudiologyTestManagement.Model.Sun
{
    /// <summary>
    /// Most columns here are declared with the Type1077Instrument exchange system and the constructor form of
    /// the attribute. TestResult and Version use the named-property form.
    /// </summary>
    [DataExchangeRecord(Identifier = FlashDataRecordIdentifiers.SunRecord)]
    public class SunTestInformation : TestInformationBase
    {
        public static Guid TestTypeSignature => Signatures.TestSun;

        public override Guid DetailTestTypeSignature => TestTypeSignature;

        /// <summary>
        /// The test type is VocalConsonantVocalInNoise, not a type named after the class. Filters
        /// on TestType must use that value to find these results.
        /// </summary>
        public override TestType TestType
        {
            get { return TestType.VocalConsonantVocalInNoise; }
        }

        /// <summary>
        /// The exchange entity signature is the same as the test type signature, as in the other
        /// test records.
        /// </summary>
        public override Guid DataExchangeEntitySignature => TestTypeSignature;

        /// <summary>
        /// 1 = Pass, 2 = Repeat, 3 = Refer, 0 = not done
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.SunTestResult, DataExchangeDataType = DataExchangeDataType.UInt32)]
        public override AudiologyTestResultDetail? TestResult { get => base.TestResult; set => base.TestResult = value; }
        
        /// <summary>
        /// Newer versions contains more measurement result data
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.SunVersion, DataExchangeDataType = DataExchangeDataType.UInt32)]
        public override int? Version { get => base.Version; set => base.Version = value; }

        /// <summary>
        /// Summmary of all test items minus items that have been not understood and subtracted by 24 if skipped and "Not understood" is selected
        /// </summary>
        [DataExchangeColumn(DataExchangeSystem.Type1077Instrument, UniqueFieldNumbers.SunScore, DataExchangeDataType.UInt32)]
        public virtual int? Score { get; set; }

        /// <summary>
        /// Summmary of all test items
        /// </summary>
        [DataExchangeColumn(DataExchangeSystem.Type1077Instrument, UniqueFieldNumbers.SunTotalNr, DataExchangeDataType.UInt32)]
        public virtual int? TotalNr { get; set; }
        
        /// <summary>
        /// Marks the level of the last measured noise item
        /// </summary>
        [DataExchangeColumn(DataExchangeSystem.Type1077Instrument, UniqueFieldNumbers.SunNoiseRms, DataExchangeDataType.UInt32)]
        public virtual int? NoiseRms { get; set; }
        
        /// <summary>
        /// Tracing what vocal item has been measured last
        /// </summary>
        [DataExchangeColumn(DataExchangeSystem.Type1077Instrument, UniqueFieldNumbers.SunProgressList, DataExchangeDataType.UInt32Array)]
        public virtual uint[] ProgressList { get; set; }

        /// <summary>
        /// Level settings used to present the vocal stimuli (6-SUN and 12-SUN test only)
        /// </summary>
        [DataExchangeColumn(DataExchangeSystem.Type1077Instrument, UniqueFieldNumbers.SunTestLevel, DataExchangeDataType.UInt32)]
        public virtual int? TestLevel { get; set; }

        /// <summary>
        /// Test language used in SUN item presentation
        /// </summary>
        [DataExchangeColumn(DataExchangeSystem.Type1077Instrument, UniqueFieldNumbers.SunLanguageId, DataExchangeDataType.UInt32)]
        public virtual SunLanguageId? LanguageId { get; set; }

        /// <summary>
        /// used character set that has been used in SUN item presentation
        /// </summary>
        [DataExchangeColumn(DataExchangeSystem.Type1077Instrument, UniqueFieldNumbers.SunCharacterSetId, DataExchangeDataType.Int16)]
        public virtual SunCharacterSetId? CharactersetId { get; set; }

        /// <summary>
        /// Marks the signal to noise levels
        /// </summary>
        [DataExchangeColumn(DataExchangeSystem.Type1077Instrument, UniqueFieldNumbers.SunSignalNoiseRatioList, DataExchangeDataType.FloatArray)]
        public virtual float[] SignalNoiseRatiosList { get; set; }

        /// <summary>
        /// Training items
        /// </summary>
        [DataExchangeColumn(DataExchangeSystem.Type1077Instrument, UniqueFieldNumbers.SunTrainingItems, DataExchangeDataType.Int32)]
        public virtual int? TrainingItems { get; set; }

        /// <summary>
        /// Uses the old broadband noise spectrum for SUN signal presentation (number of flags minus 1) used
        /// </summary>
        [DataExchangeColumn(DataExchangeSystem.Type1077Instrument, UniqueFieldNumbers.SunUseOldBroadBandNoise, DataExchangeDataType.UInt32)]
        public virtual int? UseOldBroadBandNoise { get; set; }

        /// <summary>
        /// Measures test duration
        /// </summary>
        [DataExchangeColumn(DataExchangeSystem.Type1077Instrument, UniqueFieldNumbers.SunTestDuration, DataExchangeDataType.UInt32)]
        public virtual int? TestDuration { get; set; }

        /// <summary>
        /// Level mode used during measurement
        /// </summary>
        [DataExchangeColumn(DataExchangeSystem.Type1077Instrument, UniqueFieldNumbers.SunLevelMode, DataExchangeDataType.UInt32)]
        public virtual SunLevelMode? LevelMode { get; set; }

        /// <summary>
        /// Marks the "Not understood" button (= 0 if not available; 1 if visible)
        /// </summary>
        [DataExchangeColumn(DataExchangeSystem.Type1077Instrument, UniqueFieldNumbers.SunNotUnderstood, DataExchangeDataType.UInt32)]
        public virtual int? NotUnderstood { get; set; }
    }
}
