/*
 * Describes the pure-tone audiogram test as a record bound to the PtaRecord flash data identifier.
 * It reports TestPta as both signatures and TestType.Audiogram as its test type. Its columns group
 * into air audiogram frequencies, thresholds and threshold results; bone thresholds and symbols;
 * air and bone masking; Ucl levels and symbols. A stimulus type, a raw EEPROM settings block and a
 * 64-bit frequency selection complete the record.
 */
using QuareVel;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.AudiologyTestManagement.Model.Enums;
using QuareVel.DataExchange.Model;
using QuareVel.DataExchange.Model.Attribute;

namespace QuareVel.JALROVEX.Model.AudiologyTestInformation.Pta
{
    [DataExchangeRecord(DataExchangeSystem.PathFlashDataRecord, Identifier = FlashData.FlashDataRecordIdentifier.PtaRecord)]
    public class PtaTestInformation : AsagTestInformationBase
    {
        /// <summary>
        /// Static and not marked new, unlike the Maus and Mire records.
        /// </summary>
        public static Guid TestTypeSignature { get => TestTypeSignatures.TestPta; }

        public override Guid DetailTestTypeSignature { get => TestTypeSignature; }

        /// <summary>
        /// Equals the value the Magic records report, so a branch on TestType alone groups PTA and
        /// Magic data together; compare DetailTestTypeSignature to tell them apart.
        /// </summary>
        public override TestType TestType { get => TestType.Audiogram; }

        public override Guid DataExchangeEntitySignature { get => TestTypeSignature; }

        #region Test_Information

        /// <summary>
        /// Pass-through override that only binds the base-stored result to the PTA result column;
        /// Version below works the same way.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.PtaTestResult, DataExchangeDataType = DataExchangeDataType.String)]
        public override JalrovexTestResultDetail? TestResult
        {
            get => base.TestResult;
            set => base.TestResult = value;
        }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.PtaVersion, DataExchangeDataType = DataExchangeDataType.String)]
        public override int? Version
        {
            get => base.Version;
            set => base.Version = value;
        }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.PtaAudiogramFrequencyList, DataExchangeDataType = DataExchangeDataType.Int32Array)]
        public virtual int[]? AudiogramFrequencyList { get; set; }

        /// <summary>
        /// Air thresholds. Bone thresholds are kept apart in ThresholdsBoneList, with their symbols
        /// in SymbolsBoneList.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.PtaAudiogramThresholdList, DataExchangeDataType = DataExchangeDataType.UInt8Array)]
        public virtual int[]? AudiogramThresholdList { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.PtaAudiogramThresholdResultList, DataExchangeDataType = DataExchangeDataType.Int32Array)]
        public virtual int[]? AudiogramThresholdResultList { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.PtaThresholdsBoneList, DataExchangeDataType = DataExchangeDataType.UInt8Array)]
        public virtual int[]? ThresholdsBoneList { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.PtaSymbolsBoneList, DataExchangeDataType = DataExchangeDataType.Int32Array)]
        public virtual int[]? SymbolsBoneList { get; set; }

        /// <summary>
        /// Non-virtual, unlike MaskingBoneList, so subclasses can override the bone masking list
        /// but not the air masking list.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.PtaMaskingAirList, DataExchangeDataType = DataExchangeDataType.UInt8Array)]
        public int[]? MaskingAirList { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.PtaMaskingBoneList, DataExchangeDataType = DataExchangeDataType.UInt8Array)]
        public virtual int[]? MaskingBoneList { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.PtaStimulusType, DataExchangeDataType = DataExchangeDataType.String)]
        public virtual int? StimType { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.PtaAirUclList, DataExchangeDataType = DataExchangeDataType.UInt8Array)]
        public virtual int[]? UclLevelList { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.PtaUclSymbolsList, DataExchangeDataType = DataExchangeDataType.UInt8Array)]
        public virtual int[]? UclSymbolList { get; set; }

        /// <summary>
        /// Kept as raw bytes; this class does not interpret them.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.PtaEepromSettings, DataExchangeDataType = DataExchangeDataType.UInt8Array)]
        public virtual byte[]? EepromSettings { get; set; }

        /// <summary>
        /// Non-nullable, so a new instance reads 0 rather than null.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.PtaSelectedFrequency, DataExchangeDataType = DataExchangeDataType.UInt64)]
        public virtual long SelectedFrequencies { get; set; }

        #endregion
    }
}
