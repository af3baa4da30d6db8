/*
 * Describes the Magic screening test as a flat record whose properties map through
 * DataExchangeColumn attributes to fields of the MagicScreenRecord flash data record, plus a small
 * immutable point type. The record class reports one Guid, TestMagicScreen, both as its detail
 * test type and as its exchange entity signature. It overrides the base result and version only to
 * give them screening-specific column identifiers. Nearly all columns are nullable arrays or
 * integers, so an unset column stays null. The audio variant derives from this class and inherits
 * all of these columns.
 */
using QuareVel;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.AudiologyTestManagement.Model.Enums;
using QuareVel.DataExchange.Model;
using QuareVel.DataExchange.Model.Attribute;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.Magic.Audio;

namespace QuareVel.JALROVEX.Model.AudiologyTestInformation.Magic.Screen
{
    /// <summary>
    /// Holds a frequency, a level and a per-point result. The setters are private and only the
    /// constructor assigns them, so a point cannot change after it is built.
    /// </summary>
    public class MagicScreenPoint
    {
        public int Frequency { get; private set; }
        public int Level { get; private set; }
        public MagicSingleTestResult Result { get; private set; }

        public MagicScreenPoint(int frequency, int level, MagicSingleTestResult result)
        {
            Frequency = frequency;
            Level = level;
            Result = result;
        }
    }

    [DataExchangeRecord(DataExchangeSystem.PathFlashDataRecord, Identifier = FlashData.FlashDataRecordIdentifier.MagicScreenRecord)]
    public class MagicScreenTestInformation : AsagTestInformationBase
    {
        /// <summary>
        /// Static and not marked new. The audio subclass hides it with its own, so when the
        /// concrete type is unknown, read the signature through the instance properties below.
        /// </summary>
        public static Guid TestTypeSignature { get => TestTypeSignatures.TestMagicScreen; }

        public override Guid DetailTestTypeSignature { get => TestTypeSignature; }

        /// <summary>
        /// Reports TestType.Audiogram, not a screening type of its own; the signature properties are what
        /// tell this record apart from PTA.
        /// </summary>
        public override TestType TestType { get => TestType.Audiogram; }

        public override Guid DataExchangeEntitySignature { get => TestTypeSignature; }

        #region Test_Information

        /// <summary>
        /// Pass-through override: the value is stored in the base class. The override exists so the
        /// attribute can bind it to this record's result column, and the Maus and PTA records do
        /// the same with their own identifiers.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.MagicScreenTestResult, DataExchangeDataType = DataExchangeDataType.String)]
        public override JalrovexTestResultDetail? TestResult
        {
            get => base.TestResult;
            set => base.TestResult = value;
        }

        /// <summary>
        /// The column is declared as String while the property is a nullable int, a pairing that
        /// several scalar columns in this class share.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.MagicScreenVersion, DataExchangeDataType = DataExchangeDataType.String)]
        public override int? Version
        {
            get => base.Version;
            set => base.Version = value;
        }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.MagicScreenAudiogramFrequenciesList, DataExchangeDataType = DataExchangeDataType.Int32Array)]
        public virtual int[]? AudiogramFrequencyList { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.MagicScreenAudiogramThresholds, DataExchangeDataType = DataExchangeDataType.UInt8Array)]
        public virtual byte[]? AudiogramThresholds { get; set; }

        /// <summary>
        /// First of nine per-frequency level arrays, one each for 125 Hz, 250 Hz, 500 Hz, 1 kHz, 2
        /// kHz, 3 kHz, 4 kHz, 6 kHz and 8 kHz, each with its own column identifier. Adding a
        /// frequency needs both a new property and a new identifier.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.MagicScreenLevels125Hz, DataExchangeDataType = DataExchangeDataType.UInt8Array)]
        public virtual byte[]? Levels125Hz { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.MagicScreenLevels250Hz, DataExchangeDataType = DataExchangeDataType.UInt8Array)]
        public virtual byte[]? Levels250Hz { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.MagicScreenLevels500Hz, DataExchangeDataType = DataExchangeDataType.UInt8Array)]
        public virtual byte[]? Levels500Hz { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.MagicScreenLevels1kHz, DataExchangeDataType = DataExchangeDataType.UInt8Array)]
        public virtual byte[]? Levels1kHz { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.MagicScreenLevels2kHz, DataExchangeDataType = DataExchangeDataType.UInt8Array)]
        public virtual byte[]? Levels2kHz { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.MagicScreenLevels3kHz, DataExchangeDataType = DataExchangeDataType.UInt8Array)]
        public virtual byte[]? Levels3kHz { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.MagicScreenLevels4kHz, DataExchangeDataType = DataExchangeDataType.UInt8Array)]
        public virtual byte[]? Levels4kHz { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.MagicScreenLevels6kHz, DataExchangeDataType = DataExchangeDataType.UInt8Array)]
        public virtual byte[]? Levels6kHz { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.MagicScreenLevels8kHz, DataExchangeDataType = DataExchangeDataType.UInt8Array)]
        public virtual byte[]? Levels8kHz { get; set; }

        /// <summary>
        /// Unlike most properties here it is not virtual, so subclasses cannot override it. The
        /// same holds for FrequenciesList and AudiogramSymbolsList.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.MagicScreenNumberOfTestsListsElement, DataExchangeDataType = DataExchangeDataType.Int32Array)]
        public int[]? NumberOfTestsInLevelLists { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.MagicScreenMuteHistory, DataExchangeDataType = DataExchangeDataType.UInt8Array)]
        public virtual byte[]? MuteHistory { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.MagicScreenResponseTimeList, DataExchangeDataType = DataExchangeDataType.Int32Array)]
        public virtual int[]? ResponseTimeList { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.MagicScreenButtonsPressed, DataExchangeDataType = DataExchangeDataType.UInt8Array)]
        public virtual byte[]? ButtonsPressed { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.MagicScreenMeasurementDuration, DataExchangeDataType = DataExchangeDataType.String)]
        public virtual int? MeasurementDuration { get; set; }

        /// <summary>
        /// The only property in this class without a DataExchangeColumn attribute, so it carries no
        /// column identifier in the record.
        /// </summary>
        public virtual byte[]? MuteCounter { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.MagicScreenMuteCounterList, DataExchangeDataType = DataExchangeDataType.Int32Array)]
        public virtual int[]? MuteCounterList { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.MagicScreenPreceedingNo, DataExchangeDataType = DataExchangeDataType.String)]
        public virtual int? PreceedingNo { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.MagicScreenBmStimulusType, DataExchangeDataType = DataExchangeDataType.String)]
        public virtual int? BmStimulusType { get; set; }

        /// <summary>
        /// A separate column from AudiogramFrequencyList, with its own identifier; the two arrays
        /// are not linked by any code here.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.MagicScreenFrequenciesList, DataExchangeDataType = DataExchangeDataType.Int32Array)]
        public int[]? FrequenciesList { get; set; }

        /// <summary>
        /// Non-nullable, so a new instance starts at 0 rather than null, unlike the other scalar
        /// columns.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.MagicScreenScreeningLevel, DataExchangeDataType = DataExchangeDataType.String)]
        public virtual int ScreeningLevel { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.MagicScreenFlashSettings, DataExchangeDataType = DataExchangeDataType.UInt8Array)]
        public virtual byte[]? FlashSettings { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.MagicScreenAudioHistory, DataExchangeDataType = DataExchangeDataType.UInt8Array)]
        public virtual short[]? AudioHistoryList { get; set; }

        /// <summary>
        /// Non-virtual. The audio subclass declares a virtual property with the same name and
        /// column, which hides this one instead of overriding it.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.MagicAudioSymbols, DataExchangeDataType = DataExchangeDataType.Int32Array)]
        public int[]? AudiogramSymbolsList { get; set; }

        /// <summary>
        /// The property is named TestTransducer, while its column identifier is
        /// MagicScreenConnectedTransducer.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.MagicScreenConnectedTransducer, DataExchangeDataType = DataExchangeDataType.String)]
        public virtual int? TestTransducer { get; set; }

        #endregion
    }
}
