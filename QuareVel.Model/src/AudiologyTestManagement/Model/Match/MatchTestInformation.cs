/*
 * Maps a word-matching test record onto data exchange columns. Each attributed property is read
 * and written under its UniqueFieldNumbers identifier and declared exchange data type. The
 * TestResult and Version overrides only forward to the base class, which lets them carry
 * Match-specific column identifiers. The unattributed members are derived from stored columns:
 * TestedThreshold adjusts Threshold according to NoiseMode, and IsFixedModeTest reads TestMode.
 * Every identity Guid resolves to Signatures.TestMatch.
 */
using System;
using QuareVel.DataExchange.Description;
using QuareVel.DataExchangeManagement.Model;
using QuareVel.FlashDataManagement.Model;
using QuareVel.InstrumentManagement.Model;
using QuareVel;
using QuareVel.AudiologyTestManagement.Model.Enums;

namespace QuareVel.AudiologyTestManagement.Model.Match
{
    /// <summary>
    /// Adaptive word-matching record for the Type1077Instrument exchange system.
    /// </summary>
    [DataExchangeRecord(DataExchangeSystem.Type1077Instrument, FlashDataRecordIdentifiers.MatchRecord)]
    public class MatchTestInformation : TestInformationBase
    {
        /// <summary>
        /// DetailTestTypeSignature and DataExchangeEntitySignature both return this static value,
        /// so the record's type identity and exchange entity identity cannot drift apart.
        /// </summary>
        public static Guid TestTypeSignature => Signatures.TestMatch;

        /// <inheritdoc />
        public override Guid DetailTestTypeSignature => TestTypeSignature;

        /// <inheritdoc />
        public override TestType TestType => TestType.Match;

        /// <summary>
        /// This returns the same Guid as DetailTestTypeSignature; changing one without the other
        /// would split type and entity identity.
        /// </summary>
        public override Guid DataExchangeEntitySignature => TestTypeSignature;

        // additional columns, which are not part of TestInformationBase

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.MatchTestResult, DataExchangeDataType = DataExchangeDataType.Int32)]
        public override AudiologyTestResultDetail? TestResult { get => base.TestResult; set => base.TestResult = value; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.MatchVersion, DataExchangeDataType = DataExchangeDataType.Int32)]
        public override int? Version { get => base.Version; set => base.Version = value; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.MatchLevelList, DataExchangeDataType = DataExchangeDataType.FloatArray)]
        public virtual double[] LevelList { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.MatchTestItemList, DataExchangeDataType = DataExchangeDataType.Int32Array)]
        public virtual int[] TestItemList { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.MatchAlternativesList, DataExchangeDataType = DataExchangeDataType.Int32Array)]
        public virtual int[] AlternativesList { get; set; }

        /// <summary>
        /// This property has no DataExchangeColumn attribute, so the exchange does not carry it;
        /// the MatchClickItemList column is bound to ClickItemList2.
        /// </summary>
        [Obsolete("Use ClickItemList2 instead")]
        public virtual uint[] ClickItemList { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.MatchClickItemList, DataExchangeDataType = DataExchangeDataType.Int32Array)]
        public virtual int[] ClickItemList2 { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.MatchTotalItems, DataExchangeDataType = DataExchangeDataType.Int32)]
        public virtual int? TotalItems { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.MatchCorrectItems, DataExchangeDataType = DataExchangeDataType.Int32)]
        public virtual int? CorrectItems { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.MatchThreshold, DataExchangeDataType = DataExchangeDataType.Double)]
        public virtual double? Threshold { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.MatchThresholdStandardDeviation, DataExchangeDataType = DataExchangeDataType.Double)]
        public virtual double? ThresholdStandardDeviation { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.MatchTestNoiseMode, DataExchangeDataType = DataExchangeDataType.Int16)]
        public virtual short? NoiseMode { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.MatchReactionTimeList, DataExchangeDataType = DataExchangeDataType.Int32Array)]
        public virtual uint[] ReactionTimeList { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.MatchTestTime, DataExchangeDataType = DataExchangeDataType.Int32)]
        public virtual int? TestTime { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.MatchLanguageId, DataExchangeDataType = DataExchangeDataType.Int32)]
        public virtual int? LanguageId { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.MatchTestMode, DataExchangeDataType = DataExchangeDataType.Int32)]
        public virtual int? TestMode { get; set; }

        /// <summary>
        /// The getter yields NaN when Threshold is null and subtracts 65 in noise mode. With
        /// Threshold 58 and NoiseMode 1 the result is -7. With NoiseMode 0 or null the result is
        /// 58.
        /// </summary>
        public double TestedThreshold
        {
            get
            {
                // NaN is used instead of null so that the subtraction below still runs, and a
                // missing threshold stays NaN after it.
                var threshold = Threshold ?? double.NaN;

                if (IsNoiseModeTest)
                    threshold = threshold - 65.0d;    // subtract noise offset

                return threshold;
            }
        }

        /// <summary>
        /// When TestMode is null, the lifted comparison null == 0 is false, so an unrecorded mode
        /// does not count as fixed.
        /// </summary>
        public bool IsFixedModeTest => TestMode == 0;

        /// <summary>
        /// The explicit null check is needed because the lifted null != 0 evaluates to true, which
        /// would otherwise mark a missing NoiseMode as a noise-mode test.
        /// </summary>
        public bool IsNoiseModeTest => NoiseMode != null && NoiseMode != 0;

        /// <summary>
        /// These two nullable columns are stored under their own Match identifiers; null means the
        /// value was not present in the record.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.MatchTestAdaptiveMinLevel, DataExchangeDataType = DataExchangeDataType.Int16)]
        public virtual int? AdaptiveMinLevel { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.MatchTestAdaptiveMaxLevel, DataExchangeDataType = DataExchangeDataType.Int16)]
        public virtual int? AdaptiveMaxLevel { get; set; }
    }
}
