/*
 * Describes a Sun test result as a flash data record. It reports the Sun test type and uses its
 * signature as both the detail signature and the data-exchange entity signature. Each property is
 * bound to a Sun field identifier and a wire data type, mostly single unsigned bytes, with arrays
 * for progress and signal-to-noise values. TestResult and Version are overridden only to attach
 * Sun-specific column identifiers; their values stay in the base class.
 */
using System;
using QuareVel.JALROVEX.Model.AudiologyTestInformation;
using QuareVel.JALROVEX.Model.FlashData;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.AudiologyTestManagement.Model.Enums;
using QuareVel.DataExchange.Model;
using QuareVel.DataExchange.Model.Attribute;

namespace QuareVel.JALROVEX.Model.AudiologyTestInformation.Sun
{
    [DataExchangeRecord(DataExchangeSystem.PathFlashDataRecord, Identifier = FlashDataRecordIdentifier.SunRecord)]
    public class SunTestInformation : AsagTestInformationBase
    {
        public static Guid TestTypeSignature
        {
            get { return QuareVel.AudiologyTestManagement.Model.TestTypeSignatures.TestSun; }
        }

        public override Guid DetailTestTypeSignature
        {
            get { return TestTypeSignature; }
        }

        public override TestType TestType
        {
            get { return TestType.Sun; }
        }

        public override Guid DataExchangeEntitySignature
        {
            get
            {
                return TestTypeSignature;
            }
        }

        /// <summary>
        /// Reads and writes go straight to the base property, so the Sun column and the base class
        /// share one stored value.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.SunTestResult, DataExchangeDataType = DataExchangeDataType.UInt8)]
        public override JalrovexTestResultDetail? TestResult
        {
            get => base.TestResult;
            set => base.TestResult = value;
        }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.SunVersion, DataExchangeDataType = DataExchangeDataType.UInt8)]
        public override int? Version
        {
            get => base.Version;
            set => base.Version = value;
        }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.SunScore, DataExchangeDataType = DataExchangeDataType.UInt8)]
        public virtual int? Score { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.SunTotalNr, DataExchangeDataType = DataExchangeDataType.UInt8)]
        public virtual int? TotalNr { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.SunNoiseRms, DataExchangeDataType = DataExchangeDataType.UInt8)]
        public virtual int? NoiseRms { get; set; }

        /// <summary>
        /// Each element is one unsigned 32-bit entry, and the array is exchanged whole rather than
        /// as a repeatable field.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.SunProgressList, DataExchangeDataType = DataExchangeDataType.UInt32Array)]
        public virtual uint[] ProgressList { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.SunTestLevel, DataExchangeDataType = DataExchangeDataType.UInt8)]
        public virtual int? TestLevel { get; set; }

        /// <summary>
        /// The enum is exchanged as an unsigned 32-bit number, while the character set below uses a
        /// signed byte.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.SunLanguageId, DataExchangeDataType = DataExchangeDataType.UInt32)]
        public virtual SunLanguageId? LanguageId { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.SunCharacterSetId, DataExchangeDataType = DataExchangeDataType.Int8)]
        public virtual SunCharacterSetId? CharactersetId { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.SunSignalNoiseRatioList, DataExchangeDataType = DataExchangeDataType.FloatArray)]
        public virtual float[] SignalNoiseRatiosList { get; set; }

        /// <summary>
        /// Sent as a signed 16-bit value, the only Int16 column in this class, so counts above 255
        /// fit here but not in the UInt8 columns.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.SunTrainingItems, DataExchangeDataType = DataExchangeDataType.Int16)]
        public virtual int? TrainingItems { get; set; }

        /// <summary>
        /// Kept as a nullable int on a one-byte column rather than as a bool.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.SunUseOldBroadBandNoise, DataExchangeDataType = DataExchangeDataType.UInt8)]
        public virtual int? UseOldBroadBandNoise { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.SunTestDuration, DataExchangeDataType = DataExchangeDataType.UInt8)]
        public virtual int? TestDuration { get; set; }

        /// <summary>
        /// The LevelMode enum travels as one unsigned byte, so its values need to fit in 0 to 255.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.SunLevelMode, DataExchangeDataType = DataExchangeDataType.UInt8)]
        public virtual SunLevelMode? LevelMode { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.SunNotUnderstood, DataExchangeDataType = DataExchangeDataType.UInt8)]
        public virtual int? NotUnderstood { get; set; }
    }
}
