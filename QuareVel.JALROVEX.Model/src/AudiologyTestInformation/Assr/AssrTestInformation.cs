/*
 * Maps both the full and the quick Assr flash records onto one test-information class.
 * TestTypeCode, inherited from the base, decides which kind of test an instance reports: the quick
 * record yields the screening type and signature, and any other code yields the standard Assr
 * ones. The remaining properties are data-exchange columns, including raw byte payloads and
 * per-ear threshold arrays, stored here without decoding.
 */
using QuareVel.DataExchange.Model.Attribute;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.AudiologyTestManagement.Model.Enums;
using QuareVel.JALROVEX.Model.AudiologyTestInformation;
using QuareVel.JALROVEX.Model.FlashData;
using System;
using System.Collections.Generic;

namespace QuareVel.JALROVEX.Model.AudiologyTestInformation.Assr
{
    [DataExchangeRecord(QuareVel.DataExchange.Model.DataExchangeSystem.PathFlashDataRecord, Identifier = FlashDataRecordIdentifier.AssrRecord)]
    [DataExchangeRecord(QuareVel.DataExchange.Model.DataExchangeSystem.PathFlashDataRecord, Identifier = FlashDataRecordIdentifier.AssrQuickRecord)]
    public class AssrTestInformation : AsagTestInformationBase
    {
        /// <summary>
        /// Example: a TestTypeCode equal to AssrQuickRecord gives PathAssrScreening, while
        /// AssrRecord, or any other value, gives CybeVoAssr.
        /// </summary>
        public override Guid DetailTestTypeSignature { get { return this.TestTypeCode == FlashDataRecordIdentifier.AssrQuickRecord ? TestTypeSignatures.PathAssrScreening : TestTypeSignatures.CybeVoAssr; } }
        public override TestType TestType { get { return TestTypeCode == FlashDataRecordIdentifier.AssrQuickRecord ? TestType.AssrScreening : TestType.Assr; } }
        /// <summary>
        /// Returns DetailTestTypeSignature, so the entity signature always matches the detail
        /// signature chosen from TestTypeCode.
        /// </summary>
        public override Guid DataExchangeEntitySignature { get { return DetailTestTypeSignature; } }

        /// <summary>
        /// Marked IsRepeatable and typed as a list, with each element kept as a raw byte array.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.AssrOvertones, DataExchangeDataType = DataExchange.Model.DataExchangeDataType.UInt8Array, IsRepeatable = true)]
        public System.Collections.Generic.List<byte[]> AssrOvertones { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.AssrMode, DataExchangeDataType = DataExchange.Model.DataExchangeDataType.Int8)]
        public int? AssrMode { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.AbrQuickImpedanceEvents, DataExchangeDataType = DataExchange.Model.DataExchangeDataType.Int32)]
        public int? ImpedanceBreaks { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.AssrEeg, DataExchangeDataType = DataExchange.Model.DataExchangeDataType.Int32)]
        public int? EegValue { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.AssrResult, DataExchangeDataType = DataExchange.Model.DataExchangeDataType.Int32)]
        public override JalrovexTestResultDetail? TestResult
        {
            get => base.TestResult;
            set => base.TestResult = value;
        }

        /// <summary>
        /// Kept as an undecoded byte array.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.AssrSettings, DataExchangeDataType = DataExchange.Model.DataExchangeDataType.UInt8Array)]
        public virtual byte[] Settings { get; set; }

        /// <summary>
        /// Unsigned UInt16 arrays declared with the Int16Array data type; the frequency, value and
        /// type arrays are separate properties, and nothing here ties their lengths together.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.AssrThresholdFrequencies, DataExchangeDataType = DataExchange.Model.DataExchangeDataType.Int16Array)]
        public virtual UInt16[] ThresholdFrequenciesList { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.AssrThresholdValuesLeft, DataExchangeDataType = DataExchange.Model.DataExchangeDataType.Int16Array)]
        public virtual UInt16[] ThresholdValuesLeftEarList { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.AssrThresholdValuesRight, DataExchangeDataType = DataExchange.Model.DataExchangeDataType.Int16Array)]
        public virtual UInt16[] ThresholdValuesRightEarList { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.AssrThresholdTpyeLeft, DataExchangeDataType = DataExchange.Model.DataExchangeDataType.Int16Array)]
        public virtual UInt16[] ThresholdTypesLeftEarList { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.AssrThresholdTypeRight, DataExchangeDataType = DataExchange.Model.DataExchangeDataType.Int16Array)]
        public virtual UInt16[] ThresholdTypesRightEarList { get; set; }

        /// <summary>
        /// Like AssrOvertones, a repeatable column with each element a raw byte array; no AssrPoint
        /// objects are built from it in this class.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.AssrPoints, DataExchangeDataType = DataExchange.Model.DataExchangeDataType.UInt8Array, IsRepeatable = true)]
        public List<byte[]> AssrPoints { get; set; }
    }
}
