/*
 * Maps one word-matching test record read from device flash onto properties. The class attribute
 * binds it to the Match record identifier. Each column attribute binds one property to a device
 * field number and the data type used to read it. All three signature members resolve to the one
 * static TestTypeSignature. TestResult and Version only attach Match field numbers to storage kept
 * in the base class.
 */
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.AudiologyTestManagement.Model.Enums;
using QuareVel.DataExchange.Model;
using QuareVel.DataExchange.Model.Attribute;

namespace QuareVel.JALROVEX.Model.AudiologyTestInformation.Match
{
    /// <summary>
    /// Maps one word-matching test record from flash memory.
    /// </summary>
    [DataExchangeRecord(DataExchangeSystem.PathFlashDataRecord, Identifier = FlashData.FlashDataRecordIdentifier.MatchRecord)]
    public class MatchTestInformation : AsagTestInformationBase
    {
        /// <summary>
        /// Static, so the signature can be read without an instance. The two overrides below return
        /// this value, so DetailTestTypeSignature and DataExchangeEntitySignature always agree.
        /// </summary>
        public static new Guid TestTypeSignature { get => TestTypeSignatures.TestMatch; }

        public override Guid DetailTestTypeSignature { get => TestTypeSignature; }

        /// <summary>
        /// Reports its own TestType.Match, unlike the PTA and screening records, which report
        /// Audiogram.
        /// </summary>
        public override TestType TestType { get => TestType.Match; }

        public override Guid DataExchangeEntitySignature { get => TestTypeSignature; }

        #region Test_Information

        /// <summary>
        /// Overridden only to attach the Match field number; storage stays in the base class.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.MatchTestResult, DataExchangeDataType = DataExchangeDataType.String)]
        public override JalrovexTestResultDetail? TestResult
        {
            get => base.TestResult;
            set => base.TestResult = value;
        }

        /// <summary>
        /// Read as a string field although the property is an int, so the value is converted during
        /// import.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.MatchVersion, DataExchangeDataType = DataExchangeDataType.String)]
        public override int? Version
        {
            get => base.Version;
            set => base.Version = value;
        }
        
        /// <summary>
        /// Exchanged as FloatArray but held as double, so each level widens when it is stored here.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.MatchLevelList, DataExchangeDataType = DataExchangeDataType.FloatArray)]
        public virtual double[]? LevelList { get; set; }

        /// <summary>
        /// TestItemList and AlternativesList are read from separate fields, and nothing here checks
        /// that their lengths match.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.MatchTestItemList, DataExchangeDataType = DataExchangeDataType.Int32Array)]
        public virtual int[]? TestItemList { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.MatchAlternativesList, DataExchangeDataType = DataExchangeDataType.Int32Array)]
        public virtual int[]? AlternativesList { get; set; }

        /// <summary>
        /// This property has no column attribute, so import never fills it; only ClickItemList2 is
        /// filled from the device.
        /// </summary>
        [Obsolete("Use ClickItemList2 instead")]
        public virtual uint[]? ClickItemList { get; set; }

        /// <summary>
        /// Signed ints from an Int32Array field, where the obsolete ClickItemList above holds uint.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.MatchClickItemList, DataExchangeDataType = DataExchangeDataType.Int32Array)]
        public virtual int[]? ClickItemList2 { get; set; }

        /// <summary>
        /// TotalItems and CorrectItems are read separately; nothing here ties one to the other.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.MatchTotalItems, DataExchangeDataType = DataExchangeDataType.String)]
        public virtual int? TotalItems { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.MatchCorrectItems, DataExchangeDataType = DataExchangeDataType.String)]
        public virtual int? CorrectItems { get; set; }

        /// <summary>
        /// Nullable, so a record without this field leaves Threshold null instead of 0.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.MatchThreshold, DataExchangeDataType = DataExchangeDataType.Double)]
        public virtual double? Threshold { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.MatchThresholdStandardDeviation, DataExchangeDataType = DataExchangeDataType.Double)]
        public virtual double? ThresholdStandardDeviation { get; set; }

        /// <summary>
        /// A byte field held in a nullable short.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.MatchTestNoiseMode, DataExchangeDataType = DataExchangeDataType.UInt8)]
        public virtual short? NoiseMode { get; set; }

        /// <summary>
        /// Unsigned, unlike the other int lists in this record.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.MatchReactionTimeList, DataExchangeDataType = DataExchangeDataType.UInt32Array)]
        public virtual uint[]? ReactionTimeList { get; set; }

        /// <summary>
        /// TestTime, LanguageId and TestMode are all string fields converted into nullable ints
        /// during import.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.MatchTestTime, DataExchangeDataType = DataExchangeDataType.String)]
        public virtual int? TestTime { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.MatchLanguageId, DataExchangeDataType = DataExchangeDataType.String)]
        public virtual int? LanguageId { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.MatchTestMode, DataExchangeDataType = DataExchangeDataType.String)]
        public virtual int? TestMode { get; set; }

        /// <summary>
        /// The adaptive limits are byte fields held in ints.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.MatchTestAdaptiveMinLevel, DataExchangeDataType = DataExchangeDataType.UInt8)]
        public virtual int? AdaptiveMinLevel { get; set; }

        /// <summary>
        /// Read as one byte, so values fall in 0..255. Nothing here checks that it is at least
        /// AdaptiveMinLevel.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.MatchTestAdaptiveMaxLevel, DataExchangeDataType = DataExchangeDataType.UInt8)]
        public virtual int? AdaptiveMaxLevel { get; set; }

        #endregion
    }
}
