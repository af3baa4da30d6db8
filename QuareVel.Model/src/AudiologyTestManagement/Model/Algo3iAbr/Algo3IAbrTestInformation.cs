/*
 * Holds the stored record of one ABR screening test kind. Its signature properties all resolve to
 * one fixed Guid, and it reports TestType.AbrQuick. Two inherited properties are overridden only
 * to attach data-exchange column metadata. The rest are plain per-test and per-ear fields plus a
 * raw byte buffer.
 */
using System;

using QuareVel;
using QuareVel.DataExchange.Description;
using QuareVel.DataExchangeManagement.Model;
using QuareVel.FlashDataManagement.Model;
using QuareVel.InstrumentManagement.Model;
using QuareVel.AudiologyTestManagement.Model.Enums;

namespace QuareVel.AudiologyTestManagement.Model.Algo3iAbr
{
    public class Algo3IAbrTestInformation : TestInformationBase
    {
        #region Properties

        /// <summary>
        /// Static so it can be read without an instance; DetailTestTypeSignature and
        /// DataExchangeEntitySignature both return it, so all three always agree.
        /// </summary>
        public static Guid TestTypeSignature
        {
            get { return Signatures.TestAudbleAlgo3IAbr; }
        }

        public override Guid DetailTestTypeSignature
        {
            get { return TestTypeSignature; }
        }

        public override TestType TestType
        {
            get { return TestType.AbrQuick; }
        }

        public override Guid DataExchangeEntitySignature
        {
            get { return TestTypeSignature; }
        }

        /// <summary>
        /// The override adds no logic: get and set forward to the base, and it exists only so the
        /// column attribute can tag TestResult as an Int32 field.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.AbrScreeningTestResult, DataExchangeDataType = DataExchangeDataType.Int32)]
        public override AudiologyTestResultDetail? TestResult
        {
            get { return base.TestResult; }
            set { base.TestResult = value; }
        }

        /// <summary>
        /// Same pattern as TestResult: the base value passes through unchanged, and the override
        /// carries the RecordIdentifier column tag.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.RecordIdentifier, DataExchangeDataType = DataExchangeDataType.Int32)]
        public override FlashDataRecordIdentifiers TestTypeCode
        {
            get { return base.TestTypeCode; }
            set { base.TestTypeCode = value; }
        }

        /// <summary>
        /// Unlike the two overrides above, none of these auto-properties carries a
        /// DataExchangeColumn attribute.
        /// </summary>
        public int UserSaved { get; set; }
        public byte LimitInputEntry { get; set; }
        public int DeviceId { get; set; }
        public int SequenceTestNumber { get; set; }
        public string UserId { get; set; }
        public string CodeVersion { get; set; }
        public DateTime DateAndTimeOfScreen { get; set; }
        public int ScreeningMethod { get; set; }
        public int ScreeningLevel { get; set; }
        public char ScreeningEar { get; set; }
        public string ScreeningOrder { get; set; }
        public int ScreenDuration { get; set; }
        public int PercentAmbient { get; set; }
        public int PercentMyogenic { get; set; }

        /// <summary>
        /// Right-ear results; the array properties stay null until assigned, and nothing here ties
        /// a Count value to an array length.
        /// </summary>
        public string ResultRight { get; set; }
        public int RightEarAbrResultNSweep { get; set; }
        public int RightEarAbrResultLr { get; set; }
        public int RightEarAbrResultShift { get; set; }
        public int[] RightEarAbrResultBinoRan { get; set; }
        public int[] RightEarAbrResultAbrSum { get; set; }
        public int[] RightEarAbrResultLrValue { get; set; }
        public int RightEarAbrResultLrCount { get; set; }

        /// <summary>
        /// Left-ear block mirrors the right-ear block field for field.
        /// </summary>
        public string ResultLeft { get; set; }
        public int LeftEarAbrResultNSweep { get; set; }
        public int LeftEarAbrResultLr { get; set; }
        public int LeftEarAbrResultShift { get; set; }
        public int[] LeftEarAbrResultBinoRan { get; set; }
        public int[] LeftEarAbrResultAbrSum { get; set; }
        public int[] LeftEarAbrResultLrValue { get; set; }
        public int LeftEarAbrResultLrCount { get; set; }

        /// <summary>
        /// Null until assigned.
        /// </summary>
        public byte[] RawData { get; set; }

        #endregion
    }
}
